// Namespaces that GameDataManager and ApplicationRestarter import but take no type from.
namespace Garvora.Audio { }
namespace Garvora.View { }
namespace SoundManager { }
