using Autofac;

namespace ASETool
{
    /// <summary>
    /// Holds the container that GetAction resolves bind entities from; whoever builds it sets it.
    /// </summary>
    public static class DependencyInjection
    {
        public static IContainer Container { get; set; }
    }
}
