namespace S
{
    public class SubmarineBlueprintItem
    {
    }
}
