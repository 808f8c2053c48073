/*
 * Results of a wizard step and the kind of edit it performs.
 */
namespace ArchiveWpf {
    public enum WizardResult {
        Navigate,
        Cancelled,
        Finished
    }

    public enum WizardEditType {
        Create,
        Import,
        Update
    }
}
