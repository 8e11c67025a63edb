// Stands in for the Android permissions plugin helper.
public static class AndroidPermissionsManager
{
    public static bool ShouldShowRequestPermission(string permission)
    {
        return true;
    }

    public static void GoToAppSettings()
    {
        UnityEngine.Debug.Log("Open app settings");
    }
}
