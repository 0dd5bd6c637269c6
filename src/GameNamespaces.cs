// Namespaces of the game that the puzzle files import but take no type from.
namespace SameGame { }
namespace WingRoot { }
namespace ConditionalExpression { }
namespace AssetModule { }
namespace TableConfig { }
namespace NodeData { }
