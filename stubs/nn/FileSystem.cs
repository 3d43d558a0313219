// Stand-in for the console SDK's nn.fs save-data file system, over a folder of this machine: plain working code, not the vendor's.
using System;
using System.Collections.Generic;
using System.IO;

namespace nn.fs
{
    public enum EntryType
    {
        Directory,
        File
    }

    [Flags]
    public enum OpenFileMode
    {
        Read = 1,
        Write = 2
    }

    public enum WriteOption
    {
        Flush
    }

    public struct FileHandle
    {
        internal FileStream stream;
    }

    public static class SaveData
    {
        // The folder a mounted save data lives in; settable by the host.
        public static string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "nn_savedata");

        internal static readonly Dictionary<string, string> mounts = new Dictionary<string, string>();

        public static Result Mount(string mountName, account.Uid userId)
        {
            // The userId is ignored, so every user shares one folder here, while the SDK mounts
            // the save data of that user.
            Directory.CreateDirectory(root);
            mounts[mountName] = root;
            return new Result(0);
        }
    }

    public static class FileSystem
    {
        public static readonly ErrorRange ResultPathNotFound = new ErrorRange(2);
        internal static readonly ErrorRange ResultPathAlreadyExists = new ErrorRange(3);
        internal static readonly ErrorRange ResultMountNameNotFound = new ErrorRange(4);

        // "mount:/a/b" -> folder of that mount + "/a/b"; null if the mount is unknown.
        internal static string ToLocal(string path)
        {
            int colon = path.IndexOf(':');
            string dir;
            if (colon < 0 || !SaveData.mounts.TryGetValue(path.Substring(0, colon), out dir))
                return null;
            return System.IO.Path.Combine(dir, path.Substring(colon + 1).TrimStart('/'));
        }

        public static Result GetEntryType(ref EntryType entryType, string path)
        {
            string local = ToLocal(path);
            if (local == null)
                return ResultMountNameNotFound.ToResult();
            if (System.IO.File.Exists(local))
                entryType = EntryType.File;
            else if (Directory.Exists(local))
                entryType = EntryType.Directory;
            else
                return ResultPathNotFound.ToResult();
            return new Result(0);
        }

        public static Result CreateFile(string path, long size)
        {
            string local = ToLocal(path);
            if (local == null)
                return ResultMountNameNotFound.ToResult();
            if (System.IO.File.Exists(local) || Directory.Exists(local))
                return ResultPathAlreadyExists.ToResult();
            using (FileStream s = new FileStream(local, FileMode.CreateNew))
                s.SetLength(size);
            return new Result(0);
        }

        // Writes go straight to disk, so committing only checks the mount.
        public static Result Commit(string mountName)
        {
            return SaveData.mounts.ContainsKey(mountName) ? new Result(0) : ResultMountNameNotFound.ToResult();
        }
    }

    public static class File
    {
        static readonly ErrorRange ResultWriteBeyondEnd = new ErrorRange(5);

        public static Result Open(ref FileHandle handle, string path, OpenFileMode mode)
        {
            string local = FileSystem.ToLocal(path);
            if (local == null)
                return FileSystem.ResultMountNameNotFound.ToResult();
            if (!System.IO.File.Exists(local))
                return FileSystem.ResultPathNotFound.ToResult();
            FileAccess access = (mode & OpenFileMode.Write) != 0 ? FileAccess.ReadWrite : FileAccess.Read;
            handle.stream = new FileStream(local, FileMode.Open, access);
            return new Result(0);
        }

        public static Result GetSize(ref long size, FileHandle handle)
        {
            size = handle.stream.Length;
            return new Result(0);
        }

        public static Result Read(FileHandle handle, long offset, byte[] buffer, long size)
        {
            handle.stream.Position = offset;
            int done = 0;
            while (done < size)
            {
                int n = handle.stream.Read(buffer, done, (int)size - done);
                if (n == 0)
                    break;
                done += n;
            }
            return new Result(0);
        }

        // The file does not grow: writing past its end fails. Written data is flushed.
        public static Result Write(FileHandle handle, long offset, byte[] data, long size, WriteOption option)
        {
            if (offset + size > handle.stream.Length)
                return ResultWriteBeyondEnd.ToResult();
            handle.stream.Position = offset;
            handle.stream.Write(data, 0, (int)size);
            handle.stream.Flush();
            return new Result(0);
        }

        public static void Close(FileHandle handle)
        {
            handle.stream.Dispose();
        }
    }
}
