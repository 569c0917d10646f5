// Namespaces that a game file names in using directives but takes nothing from; each holds one internal type so that it exists.
namespace strange.extensions.@event.api { internal interface INamespace {} }
namespace strange.extensions.@event.impl { internal interface INamespace {} }
