/*
 * Formats a count of seconds as clock text with two-digit fields: hh:mm:ss from a float, or mm:ss
 * from a float or a long, with the minute forms dropping whole hours.
 */
using UnityEngine;


namespace MeldeLor.UI
{

    /// <summary>
    /// 时间工具
    /// </summary>
    public class TimeTool
    {
        public static string GetTimer(float timer)
        {
            // Example: 3725 gives h = 1, then 125 left, m = 2 and s = 5, returning 01:02:05;
            // fractions of a second are floored away, and hours above 99 print more than two
            // digits.
            int h = Mathf.FloorToInt(timer / 3600);
            timer = Mathf.FloorToInt(timer % 3600);
            int m = Mathf.FloorToInt(timer / 60);
            timer = Mathf.FloorToInt(timer % 60);
            int s = ((int)timer) % 60;
            var str_h = h.ToString();
            if (str_h.Length < 2) str_h = "0" + str_h;
            var str_m = m.ToString();
            if (str_m.Length < 2) str_m = "0" + str_m;
            var str_s = s.ToString();
            if (str_s.Length < 2) str_s = "0" + str_s;
            return str_h + ":" + str_m + ":" + str_s;
        }

        public static string GetTimers(float timer)
        {
            // Whole hours are dropped first, so 3725 returns 02:05, the same as 125.
            timer = Mathf.FloorToInt(timer % 3600);
            int m = Mathf.FloorToInt(timer / 60);
            timer = Mathf.FloorToInt(timer % 60);
            int s = ((int)timer) % 60;


            var str_m = m.ToString();
            if (str_m.Length < 2) str_m = "0" + str_m;
            var str_s = s.ToString();
            if (str_s.Length < 2) str_s = "0" + str_s;
            return str_m + ":" + str_s;
        }


        /// <summary>
        /// 时间转按秒
        /// long整数时间转字符串
        /// </summary>
        /// <param name="second">时间对象long型</param>
        /// <returns>打印字符串，如02:14</returns>
        public static string TransTimeSecondIntToString(long second)
        {
            string tmpformat = "";
            // Works like GetTimers on whole seconds: 3661 gives m = 1 and s = 1, returning 01:01.
            long m = (second % 3600) / 60;
            long s = (second % 60);
            if (m < 10)
            {
                tmpformat += "0" + m.ToString();
            }
            else
            {
                tmpformat += m.ToString();
            }
            tmpformat += ":";
            if (s < 10)
            {
                tmpformat += "0" + s.ToString();
            }
            else
            {
                tmpformat += s.ToString();
            }
            return tmpformat;
        }

    }
}
