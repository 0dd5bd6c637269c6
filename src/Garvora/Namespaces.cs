/*
 * Namespaces that the construct-mode files name in `using` lines but that hold none of the types they use.
 */
namespace Garvora.UI { }
namespace Garvora.SQLData { }
namespace Garvora.Utility { }
namespace GameCore { }
namespace GameCore.UI { }
namespace GameCore.Data { }
namespace OpenFramework { }
namespace ugui.Init { }
