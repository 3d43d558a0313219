/*
 * Saves and loads one string per file on the save data mount, using the nn account and file system
 * APIs. One instance persists across scenes in a static field, and the static Save and Load
 * forward to it. initialize must mount the save data before any file access. Saving encodes the
 * string with BinaryWriter, creates the file at a fixed size if it is missing, then writes it,
 * closes it and commits the mount. Loading reads the whole file and decodes one string.
 */
using System.IO;
using UnityEngine;


// SwitchSave
public class SwitchSave : MonoBehaviour
{
	/// <summary>
	/// Stays null until the first instance runs Awake; until then, the static Save and Load throw
	/// NullReferenceException.
	/// </summary>
	private static SwitchSave switchSave;
 
	private nn.account.Uid userId;
	private const string mountName = "saveData";
 
	// File size for journal save
	private const int journalSaveDataSize = 0x8000;
	/// <summary>
	/// Every file path is built on this prefix, so it has to name the same mount as mountName.
	/// </summary>
	private string saveDataPath = "saveData:/";
	/// <summary>
	/// One handle is reused by both save and load, and each closes it after use.
	/// </summary>
	private nn.fs.FileHandle fileHandle = new nn.fs.FileHandle();
 

	/// <summary>
	/// Keeps the first instance across scene loads and destroys any later duplicate object.
	/// </summary>
	void Awake()
	{
		if (switchSave == null)
		{
			switchSave = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
 
	/// <summary>
	/// Order matters: initialize the account system, open the preselected user, read the user id,
	/// then mount save data under that user.
	/// </summary>
	public void initialize()
	{
		// Initialize the account info control for specifying save users etc.
		nn.account.Account.Initialize();
 
		// Open the preselected user for save data usage.
		nn.account.UserHandle handle = new nn.account.UserHandle();
		nn.account.Account.OpenPreselectedUser(ref handle);
		nn.account.Account.GetUserId(ref userId, handle);
 
		// Mount the save data
		nn.Result res = nn.fs.SaveData.Mount(mountName, userId);
		if (!res.IsSuccess())
		{
			Debug.Log("Critical Error: File System could not be mounted.");
			res.abortUnlessSuccess();
		}
	}
 
	void OnDestroy()
	{
	}
	
	
	public static void Save(string filename, string dataToSave)
	{
		switchSave.save(filename, dataToSave);
	}
	public void save(string fileName, string dataToSave)
	{
		Debug.Log("Try save " + fileName);
		
		// The data is written as one length-prefixed BinaryWriter string, padded to the file size.
		byte[] data;
		// BinaryWriter puts a length prefix before the UTF-8 bytes; "abc" becomes 03 61 62 63,
		// followed by zeros up to the buffer length.
		using (var memoryStream = new MemoryStream(journalSaveDataSize))
		{
			var writer = new BinaryWriter(memoryStream);
			writer.Write(dataToSave);
			writer.Flush();
			data = memoryStream.GetBuffer();
		}
		
		nn.Result result = CheckSaveGame(fileName);
		// A path-not-found result means the file is absent, so it is created at the fixed size
		// before it is opened.
		if (nn.fs.FileSystem.ResultPathNotFound.Includes(result))
		{
			result = nn.fs.FileSystem.CreateFile(saveDataPath + fileName, journalSaveDataSize);
			if (!ResultIsSucces(result))
				return;
		}
		
		result = nn.fs.File.Open(ref fileHandle, saveDataPath + fileName, nn.fs.OpenFileMode.Write);
		if (!ResultIsSucces(result))
			return;
		
		result = nn.fs.File.Write(fileHandle, 0, data, data.LongLength, nn.fs.WriteOption.Flush);
		// The handle is closed before the result is checked, so a failed write does not leave the
		// file open.
		nn.fs.File.Close(fileHandle);
		if (!ResultIsSucces(result))
			return;
		
		// The mount is committed after the file is closed, and the saved message is logged only if
		// the commit succeeds.
		result = nn.fs.FileSystem.Commit(mountName);
		if (ResultIsSucces(result))
			Debug.Log("File " + fileName + " saved");
	}
	/// <summary>
	/// Logs a generic error and returns false for any failed result.
	/// </summary>
	private bool ResultIsSucces(nn.Result result)
	{
		if (!result.IsSuccess())
		{
			Debug.LogError("Result fail");
			return false;
		}
		return true;
	}
	
	
	/// <summary>Загружает данные</summary>
	public static string Load(string fileName)
	{
		return switchSave.load(fileName);
	}
	public string load(string fileName)
	{
		Debug.Log("Try load " + fileName);
		
		nn.Result result = CheckSaveGame(fileName);
		// Any failure to open, whatever the cause, gives an empty string.
		result = nn.fs.File.Open(ref fileHandle, saveDataPath + fileName, nn.fs.OpenFileMode.Read);

		if (!result.IsSuccess())
		{
			Debug.Log(fileName + " file not found");
			return string.Empty;
		}
		
		long fileSize = 0;
		nn.fs.File.GetSize(ref fileSize, fileHandle);
		
		// The buffer is sized to the whole file, padding included, and filled with a single read.
		byte[] dataBackBuffer = new byte[fileSize];
		nn.fs.File.Read(fileHandle, 0, dataBackBuffer, fileSize);
		nn.fs.File.Close(fileHandle);

		using (var memoryStream = new MemoryStream(dataBackBuffer))
		{
			var reader = new BinaryReader(memoryStream);
			try
			{
				Debug.Log("File " + fileName + " loaded");
				// ReadString reads only as many bytes as the length prefix says, so the zero
				// padding is ignored; 03 61 62 63 00 ... gives "abc".
				return reader.ReadString();
			}
			catch
			{
				Debug.Log(fileName + " file Load error");
				return string.Empty;
			}
		}
	}
	
	public nn.Result CheckSaveGame(string fileName)
	{
		// saveDataPath already ends in '/', so the combined path is "saveData:/" followed by the
		// file name.
		var path = Path.Combine(saveDataPath, fileName);
			
		nn.fs.EntryType entryType = nn.fs.EntryType.File;
		
		// Only the result is returned; the entry type it fills in is discarded.
		return nn.fs.FileSystem.GetEntryType(ref entryType, path);
	}
}
