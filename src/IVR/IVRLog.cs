/*
 * Wraps Unity's logging so that every level can be switched off at once through the static isLog
 * flag.
 */
using UnityEngine;
using System;

namespace IVR{
	public class IVRLog {
		public static bool isLog = true;
		public static void Log(object message) {
			if (isLog) {
				UnityEngine.Debug.Log(message);
			}
		}

		public static void Warning(object message) {
			if (isLog) {
				UnityEngine.Debug.LogWarning(message);
			}
		}
		
		public static void Exception(System.Exception exception) {
			if (isLog) {
                UnityEngine.Debug.LogException(exception);
			}
		}

		public static void Error(object message) {
			if (isLog) {
				UnityEngine.Debug.LogError(message);
			}
		}
	}

	
}
