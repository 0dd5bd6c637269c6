/*
 * Namespaces that the files name in `using` lines but that hold none of the types they use.
 */
namespace Citrus { }
namespace Logic { }
namespace Garvora.Common { }
namespace Garvora.Timer { }
