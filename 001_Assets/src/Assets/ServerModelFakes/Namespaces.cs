// Namespaces of the server that the server-model files import; none of their types is used here.
namespace taltalia.network.data.arena { }
namespace taltalia.network.data.cms { }
namespace taltalia.network.data.store { }
namespace taltalia.network.queries { }
namespace taltalia.network.responses { }
namespace taltalia.network.responses.store { }
namespace taltalia.model.store { }
namespace taltalia.cms.editor { }
namespace taltalia.model.fakes { }
namespace ixdatra.serverModel { }
