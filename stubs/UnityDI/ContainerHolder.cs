// Stand-in for the UnityDI package's global container holder.
namespace UnityDI
{
    public static class ContainerHolder
    {
        public static Container Container { get; set; }
    }
}
