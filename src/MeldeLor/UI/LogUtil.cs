/*
 * Log takes a message and returns without using it.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public static class LogUtil
    {
        public static void Log(string msg)
        {
        }
    }
}
