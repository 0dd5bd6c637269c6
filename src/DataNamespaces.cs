// Namespaces that GameDataManager imports but takes no type from.
namespace Garvora.Audio { }
namespace Garvora.View { }
