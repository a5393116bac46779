/*
 * Contract for application provider models, plus the status values they report. Most properties
 * are read-only here; only the names, short description, large image and Status can be set through
 * the interface, and INotifyPropertyChanged lets views follow Status changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Intel.SBA.Common.Contracts
{
    public enum ApplicationStatus
    {
        DefaultNotSet,
        ErrorCritical,
        ErrorNonCritical,
        Success,
        OutOfSchedule
    };

    /// <summary>
    /// Application provider data model interface.
    /// </summary>
    public interface IApplicationModel : INotifyPropertyChanged
    {
        string ApplicationName { get; set; }
        string CommandLineIdentifier { get; set; }

        string LongName { get; }
        string Company { get; }
        string ShortDescription { get; set; }
        string LongDescription { get; }
        string Category { get; }

        int SortPriority { get; }
        int Rating { get; }
        Uri StoreUrl { get; }

        BitmapImage SmallImage { get; }
        BitmapImage LargeImage { get; set; }

        ApplicationStatus Status { get; set; }
    }
}
