using System;
using System.Threading.Tasks;

namespace Common.Helpers
{
    public static class TimeoutHelper
    {
        /// <summary>
        /// Runs func with a time limit. In time: result is set and true returned. On timeout: onTimeout runs
        /// (its exceptions reach the caller), result is default and false returned.
        /// </summary>
        public static bool TimeoutFunc<T>(Func<T> func, int timeoutMilliseconds, out T result, Action onTimeout)
        {
            var task = Task.Run(func);
            if (task.Wait(timeoutMilliseconds))
            {
                result = task.Result;
                return true;
            }
            result = default;
            onTimeout?.Invoke();
            return false;
        }
    }

    /// <summary>
    /// Time limits of input and output; the timed call itself is TimeoutHelper.TimeoutFunc.
    /// </summary>
    public static class IOTimeout { }
}
