// Stand-in for the client of the maker's error-report web service (PangeaWebApi.Container and
// ErrorReport), written from its use in SYTAREX.UI Dialogs/ErrorMessage.cs. The service is not reachable
// from here: reports are queued, and SaveChanges throws to report that it could not send them.
using System;
using System.Collections.Generic;

namespace PangeaWebApi
{
    /// <summary>The service at ServiceRoot with the reports queued for it.</summary>
    public class Container
    {
        readonly List<ErrorReport> pendingErrorReports = new List<ErrorReport>();

        public Container(Uri serviceRoot)
        {
            ServiceRoot = serviceRoot;
        }

        public Uri ServiceRoot { get; }

        /// <summary>Queues a report for the next SaveChanges.</summary>
        public void AddToErrorReports(ErrorReport errorReport)
        {
            pendingErrorReports.Add(errorReport);
        }

        /// <summary>
        /// Would send the queued reports to the service. The service is not available here, so
        /// nothing is sent, the reports stay queued and an InvalidOperationException says so.
        /// </summary>
        public void SaveChanges()
        {
            if (pendingErrorReports.Count == 0)
                return;
            throw new InvalidOperationException($"Could not send {pendingErrorReports.Count} error report(s) to {ServiceRoot}: the error-report service is not available here.");
        }
    }

    /// <summary>One error report as the service stores it.</summary>
    public class ErrorReport
    {
        public static ErrorReport CreateErrorReport(DateTimeOffset createdOn, DateTimeOffset modifiedOn, DateTimeOffset reportedOn, string id)
        {
            return new ErrorReport
            {
                CreatedOn = createdOn,
                ModifiedOn = modifiedOn,
                ReportedOn = reportedOn,
                Id = id
            };
        }

        public DateTimeOffset CreatedOn { get; set; }
        public DateTimeOffset ModifiedOn { get; set; }
        public DateTimeOffset ReportedOn { get; set; }
        public string Id { get; set; }
        public string Steps { get; set; }
        public string UserFullName { get; set; }
        public string UserEmail { get; set; }
        public string UserPhoneNumber { get; set; }
        public string ProductName { get; set; }
        public string Version { get; set; }
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        public string CallStack { get; set; }
    }
}
