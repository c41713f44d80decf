/*
 * Stand-in for System.Windows.Interactivity, which the package registry does not serve. It hangs
 * triggers on an element in XAML (Interaction.Triggers), fires them on a named event of that
 * element (EventTrigger), and runs their actions: TargetedTriggerAction<T> finds its Target by
 * TargetName, and InvokeCommandAction runs a bound command. Triggers and actions are Freezables in
 * the element's inheritance context, so bindings on them see the element's DataContext.
 */
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Markup;

namespace System.Windows.Interactivity
{
    public static class Interaction
    {
        public static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            TriggerCollection triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection(obj);
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }

    public class TriggerCollection : FreezableCollection<TriggerBase>
    {
        readonly DependencyObject associatedObject;

        internal TriggerCollection(DependencyObject associatedObject)
        {
            this.associatedObject = associatedObject;
            ((INotifyCollectionChanged)this).CollectionChanged += (s, e) =>
            {
                // Triggers are attached here only when they are added, so a removed trigger keeps
                // its handlers; the library's collection detaches triggers that are removed.
                if (e.NewItems != null)
                    foreach (TriggerBase trigger in e.NewItems)
                        trigger.Attach(associatedObject);
            };
        }

        protected override Freezable CreateInstanceCore()
        {
            return new TriggerCollection(associatedObject);
        }
    }

    public class TriggerActionCollection : FreezableCollection<TriggerAction>
    {
    }

    [ContentProperty("Actions")]
    public abstract class TriggerBase : Freezable
    {
        public static readonly DependencyProperty ActionsProperty = DependencyProperty.Register(
            "Actions", typeof(TriggerActionCollection), typeof(TriggerBase));

        protected TriggerBase()
        {
            SetValue(ActionsProperty, new TriggerActionCollection());
        }

        public TriggerActionCollection Actions
        {
            get { return (TriggerActionCollection)GetValue(ActionsProperty); }
        }

        public DependencyObject AssociatedObject { get; private set; }

        internal void Attach(DependencyObject associatedObject)
        {
            AssociatedObject = associatedObject;
            OnAttached();
        }

        protected virtual void OnAttached()
        {
        }

        protected void InvokeActions(object parameter)
        {
            foreach (TriggerAction action in Actions)
                action.CallInvoke(AssociatedObject, parameter);
        }
    }

    public class EventTrigger : TriggerBase
    {
        public string EventName { get; set; }

        protected override void OnAttached()
        {
            // An unset EventName reaches GetEvent as null and throws here, while the library's
            // EventTrigger uses Loaded when no EventName is set.
            EventInfo eventInfo = AssociatedObject.GetType().GetEvent(EventName);
            MethodInfo handler = typeof(EventTrigger).GetMethod("OnEvent", BindingFlags.NonPublic | BindingFlags.Instance);
            eventInfo.AddEventHandler(AssociatedObject, Delegate.CreateDelegate(eventInfo.EventHandlerType, this, handler));
        }

        void OnEvent(object sender, EventArgs e)
        {
            InvokeActions(e);
        }

        protected override Freezable CreateInstanceCore()
        {
            return new EventTrigger();
        }
    }

    public abstract class TriggerAction : Freezable
    {
        public DependencyObject AssociatedObject { get; private set; }

        internal void CallInvoke(DependencyObject associatedObject, object parameter)
        {
            // The action always runs here, while the library's TriggerAction has an IsEnabled
            // property and skips Invoke when it is false.
            AssociatedObject = associatedObject;
            Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);
    }

    public abstract class TargetedTriggerAction<T> : TriggerAction where T : class
    {
        public string TargetName { get; set; }

        /// <summary>
        /// The element named by TargetName in the associated element's name scope, or the
        /// associated element itself when no name is given.
        /// </summary>
        protected T Target
        {
            get
            {
                if (string.IsNullOrEmpty(TargetName))
                    return AssociatedObject as T;
                return (AssociatedObject as FrameworkElement)?.FindName(TargetName) as T;
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public class InvokeCommandAction : TriggerAction
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(InvokeCommandAction));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            "CommandParameter", typeof(object), typeof(InvokeCommandAction));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            if (Command != null && Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);
        }

        protected override Freezable CreateInstanceCore()
        {
            return new InvokeCommandAction();
        }
    }
}
