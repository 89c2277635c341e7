// Stand-in for the host's automation support: STA marshalling of script calls, the automation
// flag, the event interface attribute and the event source interfaces.
using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace torneTec.Common.Automation
{
    public class STAInvoker
    {
        public delegate T STACallWrapper<T>();

        public delegate void STACallWrapperVoid<T>(T value);

        public bool InvokeRequired => Thread.CurrentThread.GetApartmentState() != ApartmentState.STA;

        public T Call<T>(STACallWrapper<T> call)
        {
            T result = default;
            RunOnSta(() => result = call());
            return result;
        }

        public void Call<T>(STACallWrapperVoid<T> call, T value) => RunOnSta(() => call(value));

        /// <summary>
        /// Runs the call on an STA thread and hands its exception, if any, back to the caller.
        /// </summary>
        private static void RunOnSta(Action action)
        {
            ExceptionDispatchInfo error = null;
            var thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            error?.Throw();
        }
    }

    /// <summary>
    /// Marks the calling thread as running an automation call until disposed.
    /// </summary>
    public sealed class AutomationFlag : IDisposable
    {
        [ThreadStatic]
        private static bool isSet;
        private readonly bool previous;

        public AutomationFlag(bool value)
        {
            previous = isSet;
            isSet = value;
        }

        public void Dispose() => isSet = previous;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CLRAutomationEventInterfaceAttribute : Attribute
    {
        public CLRAutomationEventInterfaceAttribute(Type eventInterface) => EventInterface = eventInterface;

        public Type EventInterface { get; }
    }
}

namespace torneTec.Common.Automation.Events
{
    public interface IEventSourceInformations
    {
    }

    public interface IEventSourceInformation
    {
        IEventSourceInformations Children { get; }
        string Name { get; }
        IEventSourceInformation Parent { get; }
        int[] UniqueKey { get; }
    }
}

namespace torneTec.Common.Types.Automation.Events
{
    using torneTec.Common.Automation.Events;

    public interface IEventSourceParentInformation
    {
        IEventSourceInformation GetSourceInfoByID(int id);
        void SetParent(IEventSourceInformation parent);
        void SetUniqueKey(int[] uniqueKey);
    }
}
