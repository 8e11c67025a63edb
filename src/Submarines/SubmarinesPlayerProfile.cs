namespace Submarines
{
    public class SubmarinesPlayerProfile
    {
    }
}
