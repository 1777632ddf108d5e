/*
 * Holds one shared UpsAndroid object, created on first read of Instance, plus a default host and
 * request path.
 */
using System;

public class UpsManager
{
    public static Galnetix.VRPro.Ups.UpsAndroid _instance;
    public static Galnetix.VRPro.Ups.UpsAndroid Instance {
        get {
            // Because _instance is public, setting it to null makes the next read create a fresh
            // object.
            if(_instance == null) {
                _instance = new Galnetix.VRPro.Ups.UpsAndroid();
            }
            return _instance;
        }
    }

    public static String UPS_PATH = "/ups/get.json?";
    public static String HOST_DEFAULT = "http://ups.streaming.example";
}
