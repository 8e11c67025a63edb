namespace BadWordFilter
{
    public interface IBadWordFilter
    {
    }
}
