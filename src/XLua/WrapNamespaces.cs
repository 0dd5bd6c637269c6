// Namespaces that the generated wraps name in `using` lines only.
namespace ConfigData { }
namespace AV { }
namespace UViewOperaEditor { }
namespace Garvora.Log { }
namespace Garvora.Screenplay { }
