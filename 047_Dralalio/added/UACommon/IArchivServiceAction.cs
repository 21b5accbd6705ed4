// Missing own type: the contract of the periodic archive-service actions
// (src/UACommon/ArchivServiceActions, src/ArchivService), with the members every action implements
// and ArchivServiceContainer uses.
namespace Dralalio.UACommon
{
    public interface IArchivServiceAction
    {
        /// <summary>Identifies the action instance.</summary>
        string ID { get; }

        /// <summary>Set to stop a running action.</summary>
        bool Canceled { get; set; }

        /// <summary>Whether the scheduler may run several instances of this action at once.</summary>
        bool AllowMultipleInstances { get; }

        /// <summary>The scheduling container; set by the ArchivServiceContainer constructor.</summary>
        ArchivServiceContainer Container { get; set; }

        void Initialize();

        void Run();
    }
}
