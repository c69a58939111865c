// Stand-in for Firebase (Firebase Unity SDK core) and Firebase.Extensions: FirebaseApp dependency check, FirebaseException, ContinueWithOnMainThread.
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseException : Exception
    {
        public int ErrorCode { get; }
        public FirebaseException(int errorCode, string message) : base(message) { ErrorCode = errorCode; }
    }

    public static class FirebaseApp
    {
        /// <summary>Nothing to fix on a desktop run: completes at once with Available.</summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Extensions
{
    /// <summary>Continuations run on the main loop: queued and run on the next UnityEngine.EngineLoop.OnFrame.</summary>
    public static class TaskExtension
    {
        static readonly ConcurrentQueue<Action> Queue = new ConcurrentQueue<Action>();

        static TaskExtension()
        {
            EngineLoop.OnFrame += RunQueued;
            // A reset drops queued continuations, so the tasks Post returned for them never
            // finish, whereas Firebase runs each continuation once its task is done.
            EngineLoop.OnReset += () => { while (Queue.TryDequeue(out _)) { } };
        }

        static void RunQueued()
        {
            while (Queue.TryDequeue(out var a)) a();
        }

        static Task Post(Task task, Action run)
        {
            var done = new TaskCompletionSource<bool>();
            Action step = () =>
            {
                try { run(); done.SetResult(true); }
                catch (Exception e) { done.SetException(e); }
            };
            if (task.IsCompleted) Queue.Enqueue(step);
            else task.ContinueWith(_ => Queue.Enqueue(step), TaskContinuationOptions.ExecuteSynchronously);
            return done.Task;
        }

        public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation)
        {
            return Post(task, () => continuation(task));
        }

        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation)
        {
            return Post(task, () => continuation(task));
        }
    }
}
