// Working replacement of the Ixberex framework's FrameWork and Example namespaces, which the game only imports.
namespace Ixberex.FrameWork
{
    // Exists only so that `using Ixberex.FrameWork;` compiles: a namespace needs a type.
    internal static class FrameWorkNamespace
    {
    }
}

namespace Ixberex.Example
{
    // Exists only so that `using Ixberex.Example;` compiles: a namespace needs a type.
    internal static class ExampleNamespace
    {
    }
}
