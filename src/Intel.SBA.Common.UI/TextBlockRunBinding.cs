/*
 * Attached property that shows, in a WPF Run, the value at a dotted property path read by
 * reflection from the Run's DataContext. Setting BindingPath hooks DataContextChanged. Each new
 * DataContext is walked segment by segment by GetValue. The last notifying object along the
 * leading part of the chain is watched, and the text of the final value is written to the Run.
 * Later PropertyChanged events for the last path segment on the watched object re-read it and
 * rewrite the text through the Run's dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Threading;

namespace Intel.SBA.Common.UI
{
    public static class TextBlockRunBinding
    {
        public static readonly DependencyProperty BindingPathProperty =
            DependencyProperty.RegisterAttached(
                "BindingPath", 
                typeof(string), 
                typeof(TextBlockRunBinding), 
                new UIPropertyMetadata(null, OnPropertyChanged));

        public static string GetBindingPath(DependencyObject obj)
        {
            return (string)obj.GetValue(BindingPathProperty);
        }

        public static void SetBindingPath(DependencyObject obj, string value)
        {
            obj.SetValue(BindingPathProperty, value);
        }

        /// <summary>
        /// Called when the BindingPath property is set.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Setting the path on anything but a Run has no effect. The text is first written when
            // the DataContext next changes, not here.
            Run run = d as Run;
            if (run == null) return;

            // These are captured by the handler below and kept between DataContext changes, so the
            // previous subscription can be removed before a new one is made.
            INotifyPropertyChanged watched = null;
            PropertyChangedEventHandler onWatchedChanged = null;
            run.DataContextChanged += (dataContextChangedSender, dataContextChangedArgs) =>
                                      {
                                          // The object watched for the previous DataContext is
                                          // released first.
                                          if (watched != null) watched.PropertyChanged -= onWatchedChanged;
                                          // The path used is the one set when this handler was
                                          // attached.
                                          var properties = GetValue(dataContextChangedArgs.NewValue, (string)e.NewValue);

                                          INotifyPropertyChanged propertyChanged = null;
                                          // Keeps the last INotifyPropertyChanged value in the
                                          // unbroken leading run of the chain. Example: path
                                          // Details.Name, with Details notifying and Name a
                                          // string, gives [Details, name]. Details is kept, and
                                          // the loop stops at the string.
                                          foreach (var obj in properties)
                                          {
                                              if (!(obj is INotifyPropertyChanged)) break;
                                              propertyChanged = (INotifyPropertyChanged) obj;
                                          }
                                          watched = propertyChanged;
                                          // A null DataContext gives no values, so there is nothing
                                          // to watch or write.
                                          if (properties.Count == 0) return;

                                          // Rebuilt on each DataContext change and held in the
                                          // captured variable so it can later be unsubscribed by
                                          // reference.
                                          onWatchedChanged = (propertyChangedSender, propertyChangedArgs) =>
                                                                             {
                                                                                 string[] pathSegments = ((string)e.NewValue).Split('.');
                                                                                 // Only a change to the property named by the last
                                                                                 // path segment, or to all properties (a null or empty
                                                                                 // name), updates the text.
                                                                                 if (string.IsNullOrEmpty(propertyChangedArgs.PropertyName) || propertyChangedArgs.PropertyName.Equals(pathSegments[pathSegments.Length - 1]))
                                                                                 {
                                                                                     // Reads only the last segment from the sender, so
                                                                                     // the new text is right when the watched object is
                                                                                     // the one owning that property. The one-segment list
                                                                                     // puts the value at index 0.
                                                                                     var senderValues = GetValue(propertyChangedSender, pathSegments[pathSegments.Length - 1]);
                                                                                     object value = senderValues[senderValues.Count - 1];

                                                                                     // The write is queued on the Run's dispatcher rather
                                                                                     // than done inline, whatever thread raised the event.
                                                                                     run.Dispatcher.BeginInvoke(new Action(() =>
                                                                                     {
                                                                                         run.Text = value == null ? null : value.ToString();
                                                                                     }));
                                                                                 }
                                                                             };
                                          // With no notifying object on the chain, the text is set
                                          // once below and not refreshed until the next
                                          // DataContext change.
                                          if (propertyChanged != null) propertyChanged.PropertyChanged += onWatchedChanged;

                                          // Dispatcher.CurrentDispatcher belongs to the thread
                                          // running this handler, so the first write is queued
                                          // there.
                                          Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                                                  {
                                                      // The last entry is the final path value, or null
                                                      // when the walk stopped at a null step. For example,
                                                      // path A.B with A null gives [null] and null text.
                                                      object value = properties[properties.Count - 1];
                                                      run.Text = value == null ? null : value.ToString();
                                                  })  );
                                      };
        }


        /// <summary>
        /// Returns one value per path segment walked, in order, and stops after the first null
        /// value. A segment naming no public property makes info null, so the next GetValue call
        /// throws.
        /// </summary>
        private static List<object> GetValue(object dataContext, string path)
        {
            object value = dataContext;
            List<object> objects = new List<object>();

            foreach (string property in path.Split('.'))
            {
                if (value == null) break;

                Type type = value.GetType();
                PropertyInfo info = type.GetProperty(property);
                value = info.GetValue(value, null);

                objects.Add(value);
            }

            return objects;
        }
    }
}
