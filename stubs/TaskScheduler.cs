// Stand-in for the Windows Task Scheduler 2.0 COM interop (namespace TaskScheduler), a host service
// that can't be had here. Folders and registered tasks live in an in-process store keyed by folder
// path and task name; a registered task keeps a copy of its definition, so a definition read back
// changes the task only when it is registered again. NextRunTime is worked out from the enabled
// triggers. RunEx starts the task's exec actions in turn (paths with environment variables expanded)
// and records the run time, the running code while they run and then the last exit code, or the
// HRESULT of a failed start. Nothing runs by itself at trigger times.
namespace TaskScheduler
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Globalization;
  using System.IO;
  using System.Threading;

  public enum _TASK_RUNLEVEL
  {
    TASK_RUNLEVEL_LUA = 0,
    TASK_RUNLEVEL_HIGHEST = 1
  }

  public enum _TASK_TRIGGER_TYPE2
  {
    TASK_TRIGGER_DAILY = 2,
    TASK_TRIGGER_WEEKLY = 3,
    TASK_TRIGGER_MONTHLY = 4
  }

  public enum _TASK_ACTION_TYPE
  {
    TASK_ACTION_EXEC = 0
  }

  public enum _TASK_CREATION
  {
    TASK_CREATE_OR_UPDATE = 6
  }

  public enum _TASK_LOGON_TYPE
  {
    TASK_LOGON_SERVICE_ACCOUNT = 5
  }

  public enum _TASK_RUN_FLAGS
  {
    TASK_RUN_IGNORE_CONSTRAINTS = 2
  }

  public interface ITaskFolder
  {
    ITaskFolder CreateFolder(string subFolderName, object sddl = null);
    IRegisteredTask GetTask(string path);
    void DeleteTask(string name, int flags);
    IRegisteredTask RegisterTaskDefinition(string path, ITaskDefinition definition, int flags, object userId, object password, _TASK_LOGON_TYPE logonType, object sddl);
  }

  public interface IRegisteredTask
  {
    string Name { get; }
    bool Enabled { get; set; }
    DateTime LastRunTime { get; }
    DateTime NextRunTime { get; }
    int LastTaskResult { get; }
    ITaskDefinition Definition { get; }
    void RunEx(object parameters, int flags, int sessionID, string user);
  }

  public interface ITaskDefinition
  {
    IRegistrationInfo RegistrationInfo { get; }
    ITriggerCollection Triggers { get; }
    ITaskSettings Settings { get; }
    IPrincipal Principal { get; }
    IActionCollection Actions { get; }
  }

  public interface IRegistrationInfo
  {
    string Author { get; set; }
    string Description { get; set; }
  }

  public interface ITaskSettings
  {
    bool Enabled { get; set; }
    bool Hidden { get; set; }
    bool WakeToRun { get; set; }
    bool StopIfGoingOnBatteries { get; set; }
    bool DisallowStartIfOnBatteries { get; set; }
  }

  public interface IPrincipal
  {
    _TASK_RUNLEVEL RunLevel { get; set; }
  }

  public interface ITriggerCollection : IEnumerable
  {
    int Count { get; }
    ITrigger Create(_TASK_TRIGGER_TYPE2 type);
    void Clear();
  }

  public interface ITrigger
  {
    _TASK_TRIGGER_TYPE2 Type { get; }
    string StartBoundary { get; set; }
    bool Enabled { get; set; }
  }

  public interface IDailyTrigger : ITrigger
  {
    short DaysInterval { get; set; }
  }

  public interface IWeeklyTrigger : ITrigger
  {
    short DaysOfWeek { get; set; }
    short WeeksInterval { get; set; }
  }

  public interface IMonthlyTrigger : ITrigger
  {
    int DaysOfMonth { get; set; }
    bool RunOnLastDayOfMonth { get; set; }
  }

  public interface IActionCollection : IEnumerable
  {
    IAction Create(_TASK_ACTION_TYPE type);
  }

  public interface IAction
  {
    _TASK_ACTION_TYPE Type { get; }
  }

  public interface IExecAction : IAction
  {
    string Path { get; set; }
    string Arguments { get; set; }
  }

  public class TaskSchedulerClass
  {
    // COM's zero date, which the scheduler gives for "never".
    internal static readonly DateTime Never = new DateTime(1899, 12, 30);
    internal static readonly object Locker = new object();
    internal static readonly HashSet<string> Folders = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { @"\" };
    internal static readonly Dictionary<string, RegisteredTask> Tasks = new Dictionary<string, RegisteredTask>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Empty here, so its arguments are ignored and nothing connects; the real Connect attaches to
    /// the Task Scheduler service, and its folder and task calls fail until it has.
    /// </summary>
    public void Connect(object serverName, object user, object domain, object password)
    {
    }

    public ITaskFolder GetFolder(string path)
    {
      path = @"\" + path.Trim('\\');
      lock (Locker)
      {
        if (!Folders.Contains(path))
        {
          throw new FileNotFoundException("The folder does not exist.", path);
        }
      }
      return new TaskFolder(path);
    }

    public ITaskDefinition NewTask(uint flags)
    {
      return new TaskDefinition();
    }
  }

  internal class TaskFolder : ITaskFolder
  {
    private readonly string _path;

    public TaskFolder(string path)
    {
      _path = path;
    }

    /// <summary>
    /// An existing folder is taken again without complaint and sddl is ignored, whereas the real
    /// CreateFolder fails when the folder already exists.
    /// </summary>
    public ITaskFolder CreateFolder(string subFolderName, object sddl = null)
    {
      var path = _path.TrimEnd('\\') + @"\" + subFolderName.Trim('\\');
      lock (TaskSchedulerClass.Locker)
      {
        TaskSchedulerClass.Folders.Add(path);
      }
      return new TaskFolder(path);
    }

    public IRegisteredTask GetTask(string path)
    {
      RegisteredTask task;
      lock (TaskSchedulerClass.Locker)
      {
        if (!TaskSchedulerClass.Tasks.TryGetValue(Key(path), out task))
        {
          throw new FileNotFoundException("The task does not exist.", path);
        }
      }
      return task;
    }

    public void DeleteTask(string name, int flags)
    {
      lock (TaskSchedulerClass.Locker)
      {
        if (!TaskSchedulerClass.Tasks.Remove(Key(name)))
        {
          throw new FileNotFoundException("The task does not exist.", name);
        }
      }
    }

    /// <summary>
    /// Flags, account, password, logon type and sddl are all ignored here, so each call creates or
    /// replaces the task; the real method follows the creation flags and checks the account and the
    /// caller's rights.
    /// </summary>
    public IRegisteredTask RegisterTaskDefinition(string path, ITaskDefinition definition, int flags, object userId, object password, _TASK_LOGON_TYPE logonType, object sddl)
    {
      lock (TaskSchedulerClass.Locker)
      {
        RegisteredTask task;
        if (!TaskSchedulerClass.Tasks.TryGetValue(Key(path), out task))
        {
          task = new RegisteredTask(path);
          TaskSchedulerClass.Tasks.Add(Key(path), task);
        }
        task.Stored = ((TaskDefinition)definition).Copy();
        return task;
      }
    }

    private string Key(string name)
    {
      return _path.TrimEnd('\\') + @"\" + name;
    }
  }

  internal class RegisteredTask : IRegisteredTask
  {
    private const int TaskIsRunning = 0x00041301;

    public RegisteredTask(string name)
    {
      Name = name;
      LastRunTime = TaskSchedulerClass.Never;
    }

    internal TaskDefinition Stored { get; set; }

    public string Name { get; private set; }

    public bool Enabled
    {
      get { return Stored.Settings.Enabled; }
      set { Stored.Settings.Enabled = value; }
    }

    public DateTime LastRunTime { get; private set; }

    /// <summary>
    /// Starts at 0 here, while the real scheduler reports a has-not-run status code for a task that
    /// was never started.
    /// </summary>
    public int LastTaskResult { get; private set; }

    public DateTime NextRunTime
    {
      get
      {
        var next = TaskSchedulerClass.Never;
        if (Enabled)
        {
          foreach (Trigger trigger in Stored.Triggers)
          {
            var time = trigger.NextAfter(DateTime.Now);
            if (trigger.Enabled && time != TaskSchedulerClass.Never && (next == TaskSchedulerClass.Never || time < next))
            {
              next = time;
            }
          }
        }
        return next;
      }
    }

    public ITaskDefinition Definition
    {
      get { return Stored.Copy(); }
    }

    /// <summary>
    /// Parameters, flags, session and user are ignored here, and the actions run in this process's
    /// own account, not through the scheduler service under the task's registered account as the
    /// real RunEx does.
    /// </summary>
    public void RunEx(object parameters, int flags, int sessionID, string user)
    {
      var actions = Stored.Copy().Actions;
      LastRunTime = DateTime.Now;
      LastTaskResult = TaskIsRunning;
      ThreadPool.QueueUserWorkItem(_ =>
      {
        var result = 0;
        try
        {
          foreach (IExecAction action in actions)
          {
            var path = Environment.ExpandEnvironmentVariables(action.Path.Trim('"'));
            using (var process = Process.Start(new ProcessStartInfo(path, action.Arguments) { UseShellExecute = false }))
            {
              process.WaitForExit();
              result = process.ExitCode;
            }
          }
        }
        catch (Exception e)
        {
          var win32 = e as Win32Exception;
          result = win32 != null ? unchecked((int)0x80070000) | (win32.NativeErrorCode & 0xFFFF) : e.HResult;
        }
        LastTaskResult = result;
      });
    }
  }

  internal abstract class Part
  {
    internal Part Copy()
    {
      return (Part)MemberwiseClone();
    }
  }

  internal class TaskDefinition : ITaskDefinition
  {
    public TaskDefinition()
    {
      RegistrationInfo = new RegistrationInfo();
      Triggers = new TriggerCollection();
      Settings = new TaskSettings();
      Principal = new Principal();
      Actions = new ActionCollection();
    }

    public IRegistrationInfo RegistrationInfo { get; private set; }
    public ITriggerCollection Triggers { get; private set; }
    public ITaskSettings Settings { get; private set; }
    public IPrincipal Principal { get; private set; }
    public IActionCollection Actions { get; private set; }

    internal TaskDefinition Copy()
    {
      var copy = (TaskDefinition)MemberwiseClone();
      copy.RegistrationInfo = (IRegistrationInfo)((Part)RegistrationInfo).Copy();
      copy.Settings = (ITaskSettings)((Part)Settings).Copy();
      copy.Principal = (IPrincipal)((Part)Principal).Copy();
      copy.Triggers = ((TriggerCollection)Triggers).Copy();
      copy.Actions = ((ActionCollection)Actions).Copy();
      return copy;
    }
  }

  internal class RegistrationInfo : Part, IRegistrationInfo
  {
    public string Author { get; set; }
    public string Description { get; set; }
  }

  internal class TaskSettings : Part, ITaskSettings
  {
    /// <summary>
    /// Only Enabled starts true here; the real settings also start with DisallowStartIfOnBatteries
    /// and StopIfGoingOnBatteries set to true.
    /// </summary>
    public TaskSettings()
    {
      Enabled = true;
    }

    public bool Enabled { get; set; }
    public bool Hidden { get; set; }
    public bool WakeToRun { get; set; }
    public bool StopIfGoingOnBatteries { get; set; }
    public bool DisallowStartIfOnBatteries { get; set; }
  }

  internal class Principal : Part, IPrincipal
  {
    public _TASK_RUNLEVEL RunLevel { get; set; }
  }

  internal class TriggerCollection : ITriggerCollection
  {
    private readonly List<Trigger> _items = new List<Trigger>();

    internal TriggerCollection Copy()
    {
      var copy = new TriggerCollection();
      foreach (var item in _items)
      {
        copy._items.Add((Trigger)item.Copy());
      }
      return copy;
    }

    public int Count
    {
      get { return _items.Count; }
    }

    public ITrigger Create(_TASK_TRIGGER_TYPE2 type)
    {
      var trigger = type == _TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY ? new DailyTrigger()
        : type == _TASK_TRIGGER_TYPE2.TASK_TRIGGER_WEEKLY ? new WeeklyTrigger()
        : type == _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY ? (Trigger)new MonthlyTrigger() : new Trigger();
      trigger.Type = type;
      _items.Add(trigger);
      return trigger;
    }

    public void Clear()
    {
      _items.Clear();
    }

    public IEnumerator GetEnumerator()
    {
      foreach (var item in _items)
      {
        yield return item;
      }
    }
  }

  internal class Trigger : Part, ITrigger
  {
    public Trigger()
    {
      Enabled = true;
    }

    public _TASK_TRIGGER_TYPE2 Type { get; internal set; }
    public string StartBoundary { get; set; }
    public bool Enabled { get; set; }

    /// <summary>
    /// The first start at the StartBoundary's time of day that is after now, not before the
    /// boundary and on a day the trigger runs; Never if none comes within ten years.
    /// </summary>
    internal DateTime NextAfter(DateTime now)
    {
      var start = DateTime.Parse(StartBoundary, CultureInfo.InvariantCulture);
      for (var day = (start > now ? start : now).Date; day < now.AddYears(10); day = day.AddDays(1))
      {
        var time = day + start.TimeOfDay;
        if (time >= start && time > now && RunsOn(day, start.Date))
        {
          return time;
        }
      }
      return TaskSchedulerClass.Never;
    }

    protected virtual bool RunsOn(DateTime day, DateTime firstDay)
    {
      return false;
    }
  }

  internal class DailyTrigger : Trigger, IDailyTrigger
  {
    public DailyTrigger()
    {
      DaysInterval = 1;
    }

    public short DaysInterval { get; set; }

    protected override bool RunsOn(DateTime day, DateTime firstDay)
    {
      return (day - firstDay).Days % DaysInterval == 0;
    }
  }

  internal class WeeklyTrigger : Trigger, IWeeklyTrigger
  {
    public WeeklyTrigger()
    {
      WeeksInterval = 1;
    }

    public short DaysOfWeek { get; set; }
    public short WeeksInterval { get; set; }

    protected override bool RunsOn(DateTime day, DateTime firstDay)
    {
      return (DaysOfWeek & (1 << (int)day.DayOfWeek)) != 0 && (day - firstDay).Days / 7 % WeeksInterval == 0;
    }
  }

  internal class MonthlyTrigger : Trigger, IMonthlyTrigger
  {
    public int DaysOfMonth { get; set; }
    public bool RunOnLastDayOfMonth { get; set; }

    protected override bool RunsOn(DateTime day, DateTime firstDay)
    {
      return (DaysOfMonth & (1 << (day.Day - 1))) != 0 || (RunOnLastDayOfMonth && day.AddDays(1).Month != day.Month);
    }
  }

  internal class ActionCollection : IActionCollection
  {
    private readonly List<ExecAction> _items = new List<ExecAction>();

    internal ActionCollection Copy()
    {
      var copy = new ActionCollection();
      foreach (var item in _items)
      {
        copy._items.Add((ExecAction)item.Copy());
      }
      return copy;
    }

    public IAction Create(_TASK_ACTION_TYPE type)
    {
      var action = new ExecAction();
      _items.Add(action);
      return action;
    }

    public IEnumerator GetEnumerator()
    {
      foreach (var item in _items)
      {
        yield return item;
      }
    }
  }

  internal class ExecAction : Part, IExecAction
  {
    public _TASK_ACTION_TYPE Type
    {
      get { return _TASK_ACTION_TYPE.TASK_ACTION_EXEC; }
    }

    public string Path { get; set; }
    public string Arguments { get; set; }
  }
}
