// Stand-in for Firebase.Auth (Firebase sign-in service): e-mail/password accounts kept in memory, answers through completed Tasks.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.Auth
{
    public enum AuthError { None, NetworkRequestFailed, UserNotFound, WrongPassword, EmailAlreadyInUse, MissingEmail, MissingPassword }

    public class FirebaseUser
    {
        public string UserId { get; internal set; }
        public string Email { get; internal set; }
    }

    public class FirebaseAuth
    {
        /// <summary>Stand-in only: while true every call fails as with no network (NetworkRequestFailed); EngineLoop.Reset clears it.
        /// Accounts live on the "server" and survive resets.</summary>
        public static bool Offline;

        static FirebaseAuth() { UnityEngine.EngineLoop.OnReset += () => Offline = false; }

        public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();

        readonly Dictionary<string, (string Password, FirebaseUser User)> _accounts = new Dictionary<string, (string, FirebaseUser)>();
        int _nextUid;

        public Task<FirebaseUser> SignInWithEmailAndPasswordAsync(string email, string password)
        {
            lock (_accounts)
            {
                var error = Check(email, password);
                if (error == AuthError.None)
                {
                    if (!_accounts.TryGetValue(email, out var acc)) error = AuthError.UserNotFound;
                    else if (acc.Password != password) error = AuthError.WrongPassword;
                    else return Task.FromResult(acc.User);
                }
                return Fail(error);
            }
        }

        public Task<FirebaseUser> CreateUserWithEmailAndPasswordAsync(string email, string password)
        {
            lock (_accounts)
            {
                var error = Check(email, password);
                if (error == AuthError.None && _accounts.ContainsKey(email)) error = AuthError.EmailAlreadyInUse;
                if (error != AuthError.None) return Fail(error);
                // Ids are "uid" followed by a counter for this instance (uid1, uid2 and so on),
                // unlike the random user ids Firebase issues.
                var user = new FirebaseUser { Email = email, UserId = "uid" + ++_nextUid };
                _accounts[email] = (password, user);
                return Task.FromResult(user);
            }
        }

        /// <summary>
        /// Only empty fields are rejected here; Firebase also refuses a malformed e-mail address
        /// and a password shorter than six characters.
        /// </summary>
        static AuthError Check(string email, string password)
        {
            if (Offline) return AuthError.NetworkRequestFailed;
            if (string.IsNullOrEmpty(email)) return AuthError.MissingEmail;
            if (string.IsNullOrEmpty(password)) return AuthError.MissingPassword;
            return AuthError.None;
        }

        static Task<FirebaseUser> Fail(AuthError error)
        {
            return Task.FromException<FirebaseUser>(new FirebaseException((int)error, "Firebase auth failed: " + error));
        }
    }
}
