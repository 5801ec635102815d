/*
 * A single user setting stored as a string in SaveData under the name of its EAppSetting key. The
 * constructor loads the saved value, or writes the default the first time, so a stored value
 * always exists afterwards. GetBool and SetBool only work when the setting is declared as a Bool
 * and log an error otherwise; SetBool writes through to SaveData right away.
 */
using UnityEngine;

public class AppSetting
{
    private string key;
    private string currentValue;
    public string name;
    public string description;
    public ESaveDataType saveDataType;
    private bool isDebugOnly;

    public AppSetting(EAppSetting keyType, string defaultValue, string name, string description, ESaveDataType saveDataType)
    {
        this.key = keyType.ToString();
        this.name = name;
        this.description = description;
        this.saveDataType = saveDataType;
        if (SaveData.HasKey(key))
        {
            currentValue = SaveData.GetString(key);
        }
        else
        {
            currentValue = defaultValue;
            SaveData.SetString(key, currentValue);
        }
    }

    public bool GetBool()
    {
        if (!saveDataType.Equals(ESaveDataType.Bool))
        {
            Debug.LogError("AppSetting " + key + " is not marked as a boolean. It is a " + saveDataType.ToString());
            return false;
        }
        bool value;
        // bool.TryParse ignores case, so "True" from bool.ToString and "true" from defaults both
        // parse; any unparseable text yields false.
        bool.TryParse(currentValue, out value);
        return value;
    }

    public void SetBool(bool newValue)
    {
        if (saveDataType.Equals(ESaveDataType.Bool) == false)
        {
            Debug.LogError("AppSetting " + key + " is not marked as a boolean. It is a " + saveDataType.ToString());
            return;
        }
        currentValue = newValue.ToString();
        SaveData.SetString(key, currentValue);
    }
}
