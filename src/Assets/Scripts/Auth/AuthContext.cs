/*
 * Signs the device into Firebase Authentication with credentials derived from a hashed device
 * identifier, then moves on to the loading scene. It remembers success so that later launches skip
 * sign-in. The constructor creates and stores the device id on first run, then either loads the
 * game at once when the stored verified flag is set or starts Auth. Auth checks Firebase
 * dependencies and tries to sign in; on any sign-in failure it tries to create the account with
 * the same email and password, and if both fail it raises ShowError, which AuthCmd clears before
 * retrying. DeviceId and IsVerified are kept in LocalStorage, so they survive restarts.
 */
namespace Assets.Scripts.Auth
{
    using Slash.Unity.DataBind.Core.Data;
    using Firebase.Auth;
    using Firebase;
    using Firebase.Extensions;
    using System.Security.Cryptography;
    using System.Text;
    using System;
    using UnityLogger;
    using Velnotia.Storage;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class AuthContext : Context
    {
        private static ILog Log;
        static AuthContext()
        {
            Log = LogManager.GetLogger("AuthContext");
        }

        /// <summary>
        /// Holds the ShowError value as a data-bind Property so that bindings on this context can
        /// follow it.
        /// </summary>
        readonly Property<bool> showErrorProperty = new Property<bool>();

        public AuthContext()
        {
            // Runs only once: the stored id is empty on first launch (the getter's default), and
            // later constructions reuse the stored hash so the derived account credentials stay
            // the same.
            if (string.IsNullOrEmpty(DeviceId))
            {
                var deviceId = SystemInfo.deviceUniqueIdentifier;
                // The raw hardware identifier is hashed to a 32-character lowercase hex string
                // before it is stored and used in the account email.
                DeviceId = GetMD5Hash(deviceId);
            }

            // A true flag from an earlier successful sign-in skips Firebase entirely; this class
            // never sets it back to false.
            if (IsVerified)
            {
                LoadGame();
            }
            else
            {
                Auth();
            }
        }

        public bool ShowError
        {
            get
            {
                return this.showErrorProperty.Value;
            }
            set
            {
                this.showErrorProperty.Value = value;
            }
        }

        /// <summary>
        /// Hashes the string's bytes, taken in the platform default encoding, with MD5 and writes
        /// the 16-byte digest as 32 lowercase hex characters, two per byte through the x2 format.
        /// </summary>
        public static String GetMD5Hash(string str)
        {
            MD5CryptoServiceProvider x = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] bs = System.Text.Encoding.Default.GetBytes(str);
            bs = x.ComputeHash(bs);
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            foreach (byte b in bs)
            {
                s.Append(b.ToString("x2"));
            }
            return s.ToString();
        }

        private void Auth()
        {
            // Both credentials come from DeviceId, so the same device always produces the same
            // email and password; the password is the MD5 of the already-hashed id.
            string email = DeviceId + "@player-accounts.example";
            string pass = GetMD5Hash(DeviceId);

            // Continuations run on the Unity main thread, which matters because they set bound
            // properties and load a scene.
            FirebaseApp.CheckAndFixDependenciesAsync().ContinueWithOnMainThread(task =>
            {
                var dependencyStatus = task.Result;

                if (dependencyStatus == DependencyStatus.Available)
                {
                    var auth = FirebaseAuth.DefaultInstance;
                    auth.SignInWithEmailAndPasswordAsync(email, pass).ContinueWithOnMainThread(t =>
                    {
                        // Any sign-in failure, including an account that does not exist yet, falls
                        // through to account creation with the same credentials; the error is
                        // shown only if creation also fails.
                        if (t.IsCanceled || t.IsFaulted)
                        {
                            auth.CreateUserWithEmailAndPasswordAsync(email, pass).ContinueWithOnMainThread(tt => {
                                if (tt.IsCanceled || tt.IsFaulted)
                                {
                                    Log.Info("Failed to auth");
                                    ShowError = true;
                                }
                                else
                                {
                                    Log.Info("Auth ok");
                                    IsVerified = true;
                                    LoadGame();
                                }
                            });
                        }
                        else
                        {
                            Log.Info("Auth ok");
                            IsVerified = true;
                            LoadGame();
                        }
                    });

                }
                else
                {
                    // On this path only a log entry is written and ShowError stays false, so no
                    // retry prompt is raised.
                    UnityEngine.Debug.LogError(System.String.Format(
                      "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
                    // Firebase Unity SDK is not safe to use here.
                }
            });
        }

        /// <summary>
        /// Hides the error first, so that a second failure changes ShowError from false to true
        /// again.
        /// </summary>
        public void AuthCmd()
        {
            ShowError = false;
            Auth();
        }

        private void LoadGame()
        {
            // Loads the scene named LoadScene in the default single mode, replacing the current
            // scene.
            SceneManager.LoadScene("LoadScene");
        }

        /// <summary>
        /// Stored under the key auth_verified and false when absent.
        /// </summary>
        private bool IsVerified
        {
            get
            {
                return LocalStorage.GetBool("auth_verified", false);
            }
            set
            {
                LocalStorage.SetBool("auth_verified", value);
            }
        }

        /// <summary>
        /// Stored under the key auth_id; an empty string means no id has been generated yet.
        /// </summary>
        private string DeviceId
        {
            get
            {
                return LocalStorage.GetString("auth_id", string.Empty);
            }
            set
            {
                LocalStorage.SetString("auth_id", value);
            }
        }
    }
}
