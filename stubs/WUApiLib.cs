// Stand-in for the Windows Update Agent's Automatic Updates COM interop (namespace WUApiLib), a host
// service that can't be had here. The service state, the saved settings and the result dates live in
// an in-process store: Settings.Save stores the settings so a new AutomaticUpdatesClass reads them
// back, Refresh reloads them, EnableService enables the service and DetectNow records a successful
// search (nothing is searched for or installed here, so LastInstallationSuccessDate stays unset).
namespace WUApiLib
{
  using System;

  public enum AutomaticUpdatesNotificationLevel
  {
    aunlDisabled = 1,
    aunlScheduledInstallation = 4
  }

  public enum AutomaticUpdatesScheduledInstallationDay
  {
    ausidEveryDay = 0
  }

  public interface IAutomaticUpdatesSettings
  {
    AutomaticUpdatesNotificationLevel NotificationLevel { get; set; }
    bool ReadOnly { get; }
    AutomaticUpdatesScheduledInstallationDay ScheduledInstallationDay { get; set; }
    int ScheduledInstallationTime { get; set; }
    void Refresh();
    void Save();
  }

  public interface IAutomaticUpdatesResults
  {
    object LastSearchSuccessDate { get; }
    object LastInstallationSuccessDate { get; }
  }

  public class AutomaticUpdatesClass : IAutomaticUpdatesResults
  {
    private static readonly object Locker = new object();
    private static bool _serviceEnabled;
    private static object _lastSearchSuccessDate;
    private static AutomaticUpdatesSettings _saved = new AutomaticUpdatesSettings();

    public AutomaticUpdatesClass()
    {
      Settings = new AutomaticUpdatesSettings();
      Settings.Refresh();
    }

    public IAutomaticUpdatesSettings Settings { get; private set; }

    public IAutomaticUpdatesResults Results
    {
      get { return this; }
    }

    public bool ServiceEnabled
    {
      get { return _serviceEnabled; }
    }

    public void EnableService()
    {
      _serviceEnabled = true;
    }

    public void DetectNow()
    {
      _lastSearchSuccessDate = DateTime.UtcNow;
    }

    object IAutomaticUpdatesResults.LastSearchSuccessDate
    {
      get { return _lastSearchSuccessDate; }
    }

    object IAutomaticUpdatesResults.LastInstallationSuccessDate
    {
      get { return null; }
    }

    private class AutomaticUpdatesSettings : IAutomaticUpdatesSettings
    {
      public AutomaticUpdatesNotificationLevel NotificationLevel { get; set; }

      public bool ReadOnly
      {
        get { return false; }
      }

      public AutomaticUpdatesScheduledInstallationDay ScheduledInstallationDay { get; set; }

      public int ScheduledInstallationTime { get; set; }

      public void Refresh()
      {
        lock (Locker)
        {
          NotificationLevel = _saved.NotificationLevel;
          ScheduledInstallationDay = _saved.ScheduledInstallationDay;
          ScheduledInstallationTime = _saved.ScheduledInstallationTime;
        }
      }

      public void Save()
      {
        lock (Locker)
        {
          _saved = (AutomaticUpdatesSettings)MemberwiseClone();
        }
      }
    }
  }
}
