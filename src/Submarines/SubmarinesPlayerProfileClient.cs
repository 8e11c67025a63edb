namespace Submarines
{
    public class SubmarinesPlayerProfileClient
    {
    }
}
