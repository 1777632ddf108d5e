// Stand-in for the UT analytics SDK's UtAnalystic.UT, written from the calls. Nothing is sent anywhere:
// each call is kept in Sent (the method name, then its arguments, dictionaries copied), where a test can
// read it.
using System.Collections.Generic;
using System.Linq;

namespace UtAnalystic
{
    /// <summary>
    /// Keep copies each string or double dictionary argument, so a caller's later edits leave a
    /// recorded call unchanged; other arguments are stored as passed, and each record is added to
    /// Sent under a lock on that list.
    /// </summary>
    public class UT
    {
        public static readonly List<object[]> Sent = new List<object[]>();

        public static void onActionExpose(string page, string arg1, string arg2, string arg3, Dictionary<string, string> args)
        {
            Keep("onActionExpose", page, arg1, arg2, arg3, args);
        }

        public static void onActionPlayEnd(string page, string arg1, string arg2, string arg3, Dictionary<string, string> args)
        {
            Keep("onActionPlayEnd", page, arg1, arg2, arg3, args);
        }

        public static void onActionPlayStart(string page, string arg1, string arg2, string arg3, Dictionary<string, string> args)
        {
            Keep("onActionPlayStart", page, arg1, arg2, arg3, args);
        }

        public static void onCommitCounter(string module, string monitorPoint, string value)
        {
            Keep("onCommitCounter", module, monitorPoint, value);
        }

        public static void onCommitCounter(string module, string monitorPoint, string arg, string value)
        {
            Keep("onCommitCounter", module, monitorPoint, arg, value);
        }

        public static void onCommitStat(string module, string monitorPoint, Dictionary<string, string> dimensionValues, Dictionary<string, double> measureValues)
        {
            Keep("onCommitStat", module, monitorPoint, dimensionValues, measureValues);
        }

        public static void onCommitStat(string module, string monitorPoint, Dictionary<string, string> dimensionValues, double value)
        {
            Keep("onCommitStat", module, monitorPoint, dimensionValues, value);
        }

        public static void onCommitStat(string module, string monitorPoint, double value)
        {
            Keep("onCommitStat", module, monitorPoint, value);
        }

        public static void onCommitWarningFail(string module, string monitorPoint, string errorCode, string errorMsg)
        {
            Keep("onCommitWarningFail", module, monitorPoint, errorCode, errorMsg);
        }

        public static void onCommitWarningFail(string module, string monitorPoint, string arg, string errorCode, string errorMsg)
        {
            Keep("onCommitWarningFail", module, monitorPoint, arg, errorCode, errorMsg);
        }

        public static void onCommitWarningSuccess(string module, string monitorPoint)
        {
            Keep("onCommitWarningSuccess", module, monitorPoint);
        }

        public static void onCommitWarningSuccess(string module, string monitorPoint, string arg)
        {
            Keep("onCommitWarningSuccess", module, monitorPoint, arg);
        }

        public static void onControlHitEvent(string pageName, string buttonName)
        {
            Keep("onControlHitEvent", pageName, buttonName);
        }

        public static void onControlHitEvent(string pageName, string buttonName, Dictionary<string, string> args)
        {
            Keep("onControlHitEvent", pageName, buttonName, args);
        }

        public static void onControlHitEventCustom(string pageName, string eventName, string spm, long duration, Dictionary<string, string> args)
        {
            Keep("onControlHitEventCustom", pageName, eventName, spm, duration, args);
        }

        public static void onGlobalProperty(string value)
        {
            Keep("onGlobalProperty", value);
        }

        public static void onGlobalProperty(string key, string value)
        {
            Keep("onGlobalProperty", key, value);
        }

        public static void onKillProcess()
        {
            Keep("onKillProcess");
        }

        public static void onPageAppear()
        {
            Keep("onPageAppear");
        }

        public static void onPageAppear(string pageName)
        {
            Keep("onPageAppear", pageName);
        }

        public static void onPageAppearDonotSkip(string pageName)
        {
            Keep("onPageAppearDonotSkip", pageName);
        }

        public static void onPageAppearDonotSkip(string pageName, Dictionary<string, string> args)
        {
            Keep("onPageAppearDonotSkip", pageName, args);
        }

        public static void onPageDisAppear()
        {
            Keep("onPageDisAppear");
        }

        public static void onSecuritySdk()
        {
            Keep("onSecuritySdk");
        }

        public static void onSkipPage()
        {
            Keep("onSkipPage");
        }

        public static void onTurnOffAutoPageTrack()
        {
            Keep("onTurnOffAutoPageTrack");
        }

        public static void onUpdateNextPagePV(Dictionary<string, string> args)
        {
            Keep("onUpdateNextPagePV", args);
        }

        public static void onUpdatePageName(string pageName)
        {
            Keep("onUpdatePageName", pageName);
        }

        public static void onUpdatePagePV(Dictionary<string, string> args)
        {
            Keep("onUpdatePagePV", args);
        }

        public static void onUpdatePagePV(string pageKey, string spmCnt)
        {
            Keep("onUpdatePagePV", pageKey, spmCnt);
        }

        public static void onUpdateUserAccount(string userName, string userId)
        {
            Keep("onUpdateUserAccount", userName, userId);
        }

        private static void Keep(params object[] call)
        {
            object[] kept = call.Select(Copy).ToArray();
            lock (Sent)
            {
                Sent.Add(kept);
            }
        }

        private static object Copy(object argument)
        {
            Dictionary<string, string> texts = argument as Dictionary<string, string>;
            if (texts != null)
            {
                return new Dictionary<string, string>(texts);
            }
            Dictionary<string, double> numbers = argument as Dictionary<string, double>;
            if (numbers != null)
            {
                return new Dictionary<string, double>(numbers);
            }
            return argument;
        }
    }
}
