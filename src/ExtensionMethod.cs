using UnityEngine;
using System;

public static class ExtensionMethod
{
    #region float

    /// <summary>
    /// float值的精度
    /// </summary>
    public static float FloatPrecision { get { return 0.0001f; } }

    /// <summary>
    /// float值是否相当
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static bool FloatEqule(float a, float b)
    {
        // Strict less-than, so values exactly 0.0001 apart count as different; the tolerance is
        // absolute and does not scale with magnitude.
        if(Mathf.Abs(a - b) < FloatPrecision)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// float值是否为0
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    public static bool FloatEquleZero(float a)
    {
        return FloatEqule(a, 0);
    }

    #endregion

    #region unity

    /// <summary>
    /// PC平台？
    /// </summary>
    public static bool PcPlatform
    {
        get
        {
            // Web player targets count as PC as well, so this is about desktop hosts rather than
            // standalone builds only.
            if (Application.platform == RuntimePlatform.WindowsEditor ||
                Application.platform == RuntimePlatform.WindowsPlayer ||
                Application.platform == RuntimePlatform.WindowsWebPlayer ||
                Application.platform == RuntimePlatform.OSXEditor ||
                Application.platform == RuntimePlatform.OSXPlayer ||
                Application.platform == RuntimePlatform.OSXWebPlayer)
            {
                return true;
            }
            return false;
        }
    }

    #endregion

    #region utilty

    /// <summary>
    /// 坐标循环到[-180,180]区间
    /// </summary>
    /// <param name="targetVector"></param>
    /// <returns></returns>
    public static Vector3 RepeatVectorBy180(Vector3 targetVector)
    {
        // Shifting by 180 before the repeat and back after maps each component into [-180, 180);
        // for example 190 becomes -170 and 180 becomes -180.
        targetVector.x = Mathf.Repeat(targetVector.x+180, 360)-180;
        targetVector.y = Mathf.Repeat(targetVector.y+180, 360)-180;
        targetVector.z = Mathf.Repeat(targetVector.z+180, 360)-180;
        return targetVector;
    }

    /// <summary>
    /// 坐标循环到[0,360]区间
    /// </summary>
    /// <param name="targetVector"></param>
    /// <returns></returns>
    public static Vector3 RepeatVectorBy360(Vector3 targetVector)
    {
        // Mathf.Repeat keeps negatives positive, so -30 becomes 330 and 360 becomes 0.
        targetVector.x = Mathf.Repeat(targetVector.x, 360);
        targetVector.y = Mathf.Repeat(targetVector.y, 360);
        targetVector.z = Mathf.Repeat(targetVector.z, 360);
        return targetVector;
    }

    /// <summary>
    /// 使用h:m:s的形式来显示text
    /// </summary>
    /// <param name="secondValue"></param>
    /// <param name="numLength"></param>
    /// <param name="splitStr"></param>
    /// <returns></returns>
    public static string GetTimeTypeString(float secondValue, int numLength = 2, string splitStr = ":", int decimalLength = 0, bool longType = false)
    {
        string timeStr = string.Empty;

        // Fractional seconds are dropped here and only come back through decimalLength, rounded
        // first so that 59.999 with decimalLength 2 carries to "01:00.00"; negative input floors
        // toward minus infinity, so -0.5 becomes -1.
        secondValue = decimalLength > 0 ? (float)Math.Round(secondValue, decimalLength, MidpointRounding.AwayFromZero) : secondValue;
        int value = Mathf.FloorToInt(secondValue);
        int hour = value / 3600;
        int min = (value % 3600) / 60;
        int second = value % 60;
        string format = "D" + numLength.ToString();

        if (longType)
        {
            timeStr = timeStr + hour.ToString(format) + splitStr + min.ToString(format) + splitStr + second.ToString(format);
        }
        else
        {
            // Hours fold into minutes in the short form, so 3725 seconds gives "62:05" with the
            // defaults, and "01:02:05" when longType is set.
            timeStr = timeStr + (hour * 60 + min).ToString(format) + splitStr + second.ToString(format);
        }

        if (decimalLength > 0)
        {
            // Substring(1) drops the leading "0" of the fraction, so 0.456 with decimalLength 2
            // appends ".46".
            timeStr += (secondValue - value).ToString("F" + decimalLength.ToString()).Substring(1);
        }

        return timeStr;
    }

    public static string GetShortProjectPath(string path)
    {
        string[] splitSource = path.Split('/');
        string resultPath = path;

        // Only long paths with at least five segments are shortened, keeping the first segment and
        // the last two; "a/b/c/d/e" becomes "a/.../d/e".
        if (path.Length > 50 && splitSource.Length > 4)
        {
            resultPath = splitSource[0] + "/.../" + splitSource[splitSource.Length - 2] + "/" + splitSource[splitSource.Length - 1];
        }

        return resultPath;
    }

    public static float MoveTowards(float currentValue, float targetValue, float maxDelta)
    {
        // A step never overshoots, because within maxDelta the value snaps to target; maxDelta is
        // expected to be non-negative, since the step direction comes from the comparison.
        if (Mathf.Abs(currentValue - targetValue) > Mathf.Abs(maxDelta))
        {
            if (currentValue > targetValue)
            {
                currentValue -= maxDelta;
            }
            else
            {
                currentValue += maxDelta;
            }
        }
        else
        {
            currentValue = targetValue;
        }

        return currentValue;
    }

    #endregion
}
