/*
 * An enum of camera preset ids that declares no members.
 */
namespace Assets.Scripts.Enums
{
    public enum CamPresetId
    {
    }
}
