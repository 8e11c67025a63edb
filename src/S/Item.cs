namespace S
{
    public class Item
    {
    }
}
