/*
 * Static registry that builds the AppSetting objects on first use, in an array indexed by each
 * EAppSetting's integer value. Only RotateBoardOnPlayerChange is created, so other slots stay
 * null.
 */
using System;

public static class AppSettings
{
    public static AppSetting[] appSettings;

    static AppSettings()
    {
        appSettings = new AppSetting[Enum.GetValues(typeof(EAppSetting)).Length];
        appSettings[(int)EAppSetting.RotateBoardOnPlayerChange]
            = new AppSetting(EAppSetting.RotateBoardOnPlayerChange, "true",
            "Rotate Board on Player Change",
            "Automatically rotates the board so each player sees it from their point of view.",
            ESaveDataType.Bool);
    }

    public static AppSetting GetSetting(EAppSetting appSetting)
    {
        return appSettings[(int) appSetting];
    }
}
