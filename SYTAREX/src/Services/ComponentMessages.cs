/*
 * Defines the string names components use for messages. Almost every constant takes its own
 * identifier through nameof, so renaming one also changes the text it sends.
 */
namespace SYTAREX.Services
{
    #region Messages
    public static class ComponentMessages
    {
        public const string DoQuickFind = nameof(DoQuickFind);
        public const string OpenRecord = nameof(OpenRecord);
        public const string OpenDataRow = nameof(OpenDataRow);
        public const string OpenContact = nameof(OpenContact);
        public const string OpenProject = nameof(OpenProject);
        public const string OpenInspection = nameof(OpenInspection);
        public const string OpenRole = nameof(OpenRole);
        public const string RefreshRecord = nameof(RefreshRecord);
        /// <summary>
        /// Unlike the others, RecordsChanged holds the literal "RecordChanged" (singular), not its
        /// own name. It only matches code that uses that exact text, and renaming the constant
        /// leaves the message unchanged.
        /// </summary>
        public const string RecordsChanged  = "RecordChanged";
        public const string RelatedRecordChanged = nameof(RelatedRecordChanged);
        public const string UpdateStatusPole = nameof(UpdateStatusPole);
        public const string ShowDocument = nameof(ShowDocument);
        public const string EditTableMetadata = nameof(EditTableMetadata);
        public const string EditDetailTabAccess = nameof(EditDetailTabAccess);
        public const string ShowTimesheet = nameof(ShowTimesheet);
        public const string RefreshAll = nameof(RefreshAll);
        public const string SetActiveCalibration = nameof(SetActiveCalibration);
        public const string SetActiveToolbox = nameof(SetActiveToolbox);
        public const string ScheduleChanged = nameof(ScheduleChanged);
        public const string ShowCallout = nameof(ShowCallout);
    }
    #endregion
}
