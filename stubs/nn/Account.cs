// Stand-in for the console SDK's nn.account: plain working code, not the vendor's.
namespace nn.account
{
    public struct Uid
    {
        public ulong id;
    }

    public class UserHandle
    {
        internal bool open;
        internal Uid user;
    }

    public static class Account
    {
        // The one user this machine has.
        static readonly Uid preselectedUser = new Uid { id = 1 };

        static bool initialized;

        public static void Initialize()
        {
            initialized = true;
        }

        public static Result OpenPreselectedUser(ref UserHandle handle)
        {
            if (!initialized)
                return new Result(1);
            handle.open = true;
            handle.user = preselectedUser;
            return new Result(0);
        }

        public static Result GetUserId(ref Uid userId, UserHandle handle)
        {
            if (!handle.open)
                return new Result(1);
            userId = handle.user;
            return new Result(0);
        }
    }
}
