/*
 * Enums for node insert states and state-box values. NodeInsertState has no 11 and jumps from
 * Mappe_X_Heft (10) to Stapel (12). StateBoxExported has five values.
 */
namespace Dralalio.Thmb {
    public enum NodeInsertState {
        None = 0,
        Dok = 1,
        Dok_X_Dok = 2,
        Heft_X_Dok = 3,
        Doc_X_Heft = 4,
        Heft = 5,
        Heft_X_Heft = 6,
        Mappe = 7,
        Mappe_X_Mappe = 8,
        Heft_X_Mappe = 9,
        Mappe_X_Heft = 10,
        Stapel = 12
    }

    public enum StateBoxStatus { ROT = 0, GELB = 1, GRUEN = 2 }

    public enum StateBoxLocked { NONE = 0, LOCKED = 1 }

    public enum StateBoxArchived { NONE = 0, ARCHIVED = 1 }

    public enum StateBoxExported { NONE = 0, EXPORTED = 1, EXPORTEDDORRINEX = 2, EXPORTEDADATA = 3, EXPORTEDWAC = 4 }
}
