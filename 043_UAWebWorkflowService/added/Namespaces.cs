// Added for the build: namespaces that WorkflowServiceController names in using directives and that
// hold no type this assembly sees (UAWebCommon.Jobs and UAWebWorkflowService.JSObjects exist nowhere;
// UAWebCommon.DocAccess only while 041's DocAccess files are not yet in the build). Declaring them
// lets the directives compile; they hold nothing.
namespace UAWebCommon.Jobs { }
namespace UAWebCommon.DocAccess { }
namespace UAWebWorkflowService.JSObjects { }
