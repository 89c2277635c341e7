/*
 * Exposes the diagnostics general options to COM automation clients and raises three flash-session
 * events to them. Each explicit IXaDiagnosticsManagement property first asks m_STAInvoker whether
 * a thread switch is needed; if so, it binds a delegate to that same explicit accessor and runs it
 * through the invoker, otherwise it wraps the access in an AutomationFlag and forwards to the
 * matching public property, which reads or writes generalOptions. The Fire methods take untyped
 * arguments, cast them and pass them to the typed On methods. SetParent and SetUniqueKey supply
 * the event-source identity that Parent and UniqueKey report.
 */
using torneTec.Common.Automation;
using torneTec.Common.Automation.Events;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces;
using torneTec.Common.Types.Automation.Events;
using torneTec.DiagnosticsInterfaces;
using torneTec.DiagnosticsManagementExtensions.COMDeviceAccess;
using torneTec.DiagnosticsManagementExtensions;
using torneTec.DiagnosticsManagementExtensions.Serialization;
using torneTec.PlatformManagement.Automation;
using torneTec.ToolAutomation.ControlDeskNG;
using torneTec.ToolAutomation.DiagnosticsManagement;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace torneTec.ToolAutomation.DiagnosticsManagement
{
    /// <summary>
    /// Automation of tool diagnostics management (com+ xapi version)
    /// Prog ID "ControlDeskNGAutomation.XaDiagnosticsManagement"
    /// </summary>

    [ComVisible(true)]
    [Guid("AA6B1B7A-16CD-40F2-88B1-BBE4F42647E8")]
    [ComDefaultInterface(typeof(IXaDiagnosticsManagement))]
    [ComSourceInterfaces(typeof(ControlDeskNG.COMEvents.IXaDiagnosticsManagementEvents))]
    [CLRAutomationEventInterfaceAttribute(typeof(IXaDiagnosticsManagementEvents))]

    [ClassInterface(ClassInterfaceType.None)]

    public class XaDiagnosticsManagement : IXaDiagnosticsManagementEvents, IXaDiagnosticsManagement, IDiagnosticsManagementPropertyAccessor, IDiagnosticsManagementEvents, IEventSourceParentInformation, IEventSourceInformation
    {
        /// <summary>
        /// One invoker per instance; every explicit property accessor below consults it before
        /// touching generalOptions.
        /// </summary>
        STAInvoker m_STAInvoker = new STAInvoker();
        #region fields
        private const string ComponentName = "DiagnosticsManagement";
        private IEventSourceInformation parent;
        /// <summary>
        /// Holds the array reference passed to SetUniqueKey; UniqueKey returns that same array, so
        /// a caller that changes it changes what later readers see.
        /// </summary>
        private int[] uniqueKey;
        private DiagnosticsGeneralOptions generalOptions;
        #endregion


        #region ctor

        /// <summary>
        /// Automation class constructor.
        /// </summary>
        /// <param name="generalOptions"></param>
        public XaDiagnosticsManagement( DiagnosticsGeneralOptions generalOptions ) {
            // Every public property reads or writes through this object, so it must be set before
            // any property access; SetDiagPropertyObjects can replace it later.
            this.generalOptions = generalOptions;
        }
        #endregion

        #region IEventSourceInformation Members


        /// <summary>
        /// The child components.
        /// </summary>
        public IEventSourceInformations Children
        {
            // The component has no child event sources, consistent with GetSourceInfoByID
            // returning null for every id.
            get { return null; }
        }

        /// <summary>
        /// The name of the component
        /// </summary>
        public string Name
        {
            get { return ComponentName; }
        }

        /// <summary>
        /// The parent component.
        /// </summary>
        public IEventSourceInformation Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// The unique id of the source constructed from the unique ids of all parents up to the root.
        /// </summary>
        public int[] UniqueKey
        {
            // Stays null until SetUniqueKey has been called.
            get { return uniqueKey; }
        }

        #endregion

        /// <summary>
        /// The arguments arrive as object; each "as" cast yields null for an argument that does not
        /// implement the expected interface, so subscribers get null rather than an
        /// InvalidCastException.
        /// </summary>
        public void FireFlashSessionResponseReceived(object platform, object flashSession, object response) {
            OnFlashSessionResponseReceived(
                platform as IPmECUDiagnostics2Platform,
                flashSession as IPmECUDiagnostics2FlashSession,
                response as IPmECUDiagnostics2FlashSessionResponse
                );
        }

        /// <summary>
        /// Same cast-to-null rule as FireFlashSessionResponseReceived; the arguments are forwarded
        /// to OnFlashSessionTerminated.
        /// </summary>
        public void FireFlashSessionTerminated(object platform, object flashSession) {
            OnFlashSessionTerminated(
                platform as IPmECUDiagnostics2Platform,
                flashSession as IPmECUDiagnostics2FlashSession
                );
        }

        /// <summary>
        /// The progress value is forwarded unchanged; only platform and flashSession are cast, with
        /// null for an argument of the wrong type.
        /// </summary>
        public void FireFlashSessionProgressInfoReceived(object platform, object flashSession, int progress) {
            OnFlashSessionProgressInfoReceived(
                platform as IPmECUDiagnostics2Platform,
                flashSession as IPmECUDiagnostics2FlashSession, 
                progress);
        }

        #region IEventSourceParentInformation Members

        /// <summary>
        /// Returns the child source with the given id.
        /// </summary>
        public IEventSourceInformation GetSourceInfoByID(int id) {
            // Returns null for any id because the component has no children.
            return null;
        }

        /// <summary>
        /// Sets the parent component.
        /// </summary>
        public void SetParent(IEventSourceInformation parent) {
            this.parent = parent;
        }

        /// <summary>
        /// Sets the unique id of the source.
        /// </summary>
        public void SetUniqueKey(int[] uniqueKey) {
            this.uniqueKey = uniqueKey;
        }

        #endregion

        #region IXaDiagnosticsManagementEvents

        /// <summary>
        /// <see cref="IXaDiagnosticsManagementEvents.FlashSessionProgressInfoReceived"/>
        /// </summary>
        public event IXaDiagnosticsManagementEvents_FlashSessionProgressInfoReceived_EventHandler FlashSessionProgressInfoReceived;

        /// <summary>
        /// Fires the FlashSessionProgressInfoReceived event.
        /// </summary>
        protected internal virtual void OnFlashSessionProgressInfoReceived(IPmECUDiagnostics2Platform platform, IPmECUDiagnostics2FlashSession flashSession,int progress) {
            // Copying the event to a local lets the null check and the loop see the same
            // subscriber list, even if a handler is removed on another thread between them.
            IXaDiagnosticsManagementEvents_FlashSessionProgressInfoReceived_EventHandler handler = FlashSessionProgressInfoReceived;
            if (handler == null) {
                return;
            }
            // Each subscriber is invoked separately, so one that throws does not prevent the ones
            // after it from running.
            foreach (IXaDiagnosticsManagementEvents_FlashSessionProgressInfoReceived_EventHandler handlerDelegate in handler.GetInvocationList()) {
                // Any exception from a subscriber is caught and dropped here, so it never reaches
                // the code that fired the event.
                try {
                    handlerDelegate(platform, flashSession, progress);
                }
                catch { }
            }
        }

        /// <summary>
        /// <see cref="IXaDiagnosticsManagementEvents.FlashSessionResponseReceived"/>
        /// </summary>
        public event IXaDiagnosticsManagementEvents_FlashSessionResponseReceived_EventHandler FlashSessionResponseReceived;

        /// <summary>
        /// Fires the FlashSessionResponseReceived event.
        /// </summary>
        protected internal virtual void OnFlashSessionResponseReceived(IPmECUDiagnostics2Platform platform, IPmECUDiagnostics2FlashSession flashSession, IPmECUDiagnostics2FlashSessionResponse response) {
            // Same snapshot-and-isolate pattern as OnFlashSessionProgressInfoReceived: the
            // subscriber list is copied once and each subscriber runs in its own try block.
            IXaDiagnosticsManagementEvents_FlashSessionResponseReceived_EventHandler handler = FlashSessionResponseReceived;
            if (handler == null) {
                return;
            }
            foreach (IXaDiagnosticsManagementEvents_FlashSessionResponseReceived_EventHandler handlerDelegate in handler.GetInvocationList()) {
                try {
                    handlerDelegate(platform, flashSession, response);
                }
                catch { }
            }
        }

        /// <summary>
        /// <see cref="IXaDiagnosticsManagementEvents.FlashSessionTerminated"/>
        /// </summary>
        public event IXaDiagnosticsManagementEvents_FlashSessionTerminated_EventHandler FlashSessionTerminated;

        /// <summary>
        /// Fires the FlashSessionTerminated event.
        /// </summary>
        protected internal virtual void OnFlashSessionTerminated(IPmECUDiagnostics2Platform platform, IPmECUDiagnostics2FlashSession flashSession) {
            // Same snapshot-and-isolate pattern as the other On methods, with two arguments passed
            // to each subscriber.
            IXaDiagnosticsManagementEvents_FlashSessionTerminated_EventHandler handler = FlashSessionTerminated;
            if (handler == null) {
                return;
            }
            foreach (IXaDiagnosticsManagementEvents_FlashSessionTerminated_EventHandler handlerDelegate in handler.GetInvocationList()) {
                try {
                    handlerDelegate(platform, flashSession);
                }
                catch { }
            }
        }

        #endregion

        /// <summary>
        /// <see cref="IXaDiagnosticsManagement.DefaultNumericDisplayMode"/>
        /// </summary>
        DiagnosticsDefaultNumericDisplayMode IXaDiagnosticsManagement.DefaultNumericDisplayMode
        {
            get {
                // When a thread switch is needed, the call is marshalled; otherwise it falls
                // through to the direct path below.
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // The method name is the metadata name of this explicit interface getter, so
                    // the delegate points back to this same accessor. If the name stops matching,
                    // for example after a rename or a namespace move, CreateDelegate throws
                    // ArgumentException at run time.
                    STAInvoker.STACallWrapper<DiagnosticsDefaultNumericDisplayMode> call = (STAInvoker.STACallWrapper<DiagnosticsDefaultNumericDisplayMode>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<DiagnosticsDefaultNumericDisplayMode>), this, "torneTec.ToolAutomation.ControlDeskNG.IXaDiagnosticsManagement.get_DefaultNumericDisplayMode");
                    return m_STAInvoker.Call<DiagnosticsDefaultNumericDisplayMode>(call);
                }
                // The flag object lives only while the public property is read and is disposed as
                // the getter returns, even if the read throws.
                using (new AutomationFlag(true))
                    return DefaultNumericDisplayMode;
            }
            set {
                // The setter needs an else because, unlike the getter, the marshalled branch does
                // not return.
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // Binds to the explicit setter by name and passes value through the invoker,
                    // so the assignment re-enters this setter through the invoker instead of
                    // running on the calling thread.
                    STAInvoker.STACallWrapperVoid<DiagnosticsDefaultNumericDisplayMode> call = (STAInvoker.STACallWrapperVoid<DiagnosticsDefaultNumericDisplayMode>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<DiagnosticsDefaultNumericDisplayMode>), this, "torneTec.ToolAutomation.ControlDeskNG.IXaDiagnosticsManagement.set_DefaultNumericDisplayMode");
                    m_STAInvoker.Call<DiagnosticsDefaultNumericDisplayMode>(call, value);
                }
                else
                {
                    // The assignment goes to the public DefaultNumericDisplayMode property, which
                    // validates the value against the enumeration before storing it.
                    using (new AutomationFlag(true))
                        DefaultNumericDisplayMode = value;
                }
            }
        }

        /// <summary>
/// <see cref="IXaDiagnosticsManagement.DisplayNameType"/>
/// </summary>
DiagnosticsDisplayNameType IXaDiagnosticsManagement.DisplayNameType
{
get {
if (m_STAInvoker.InvokeRequired == true)
{
// Same marshalling pattern as DefaultNumericDisplayMode; the bound name must stay in step with the
// interface's namespace and property name.
STAInvoker.STACallWrapper<DiagnosticsDisplayNameType> call = (STAInvoker.STACallWrapper<DiagnosticsDisplayNameType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<DiagnosticsDisplayNameType>), this, "torneTec.ToolAutomation.ControlDeskNG.IXaDiagnosticsManagement.get_DisplayNameType");
return m_STAInvoker.Call<DiagnosticsDisplayNameType>(call);
}
using (new AutomationFlag(true))
return DisplayNameType;
}
set {
if (m_STAInvoker.InvokeRequired == true)
{
STAInvoker.STACallWrapperVoid<DiagnosticsDisplayNameType> call = (STAInvoker.STACallWrapperVoid<DiagnosticsDisplayNameType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<DiagnosticsDisplayNameType>), this, "torneTec.ToolAutomation.ControlDeskNG.IXaDiagnosticsManagement.set_DisplayNameType");
m_STAInvoker.Call<DiagnosticsDisplayNameType>(call, value);
}
else
{
using (new AutomationFlag(true))
DisplayNameType = value;
}
}
}

/// <summary>
/// <see cref="IXaDiagnosticsManagement.ECUDiagnostics201Settings"/>
/// </summary>
IXaECUDiagnostics201Settings IXaDiagnosticsManagement.ECUDiagnostics201Settings
{
get {
if (m_STAInvoker.InvokeRequired == true)
{
// Read-only property, so only a getter wrapper is created; the call returns whatever object the
// public getter produces.
STAInvoker.STACallWrapper<IXaECUDiagnostics201Settings> call = (STAInvoker.STACallWrapper<IXaECUDiagnostics201Settings>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IXaECUDiagnostics201Settings>), this, "torneTec.ToolAutomation.ControlDeskNG.IXaDiagnosticsManagement.get_ECUDiagnostics201Settings");
return m_STAInvoker.Call<IXaECUDiagnostics201Settings>(call);
}
using (new AutomationFlag(true))
return ECUDiagnostics201Settings;
}
}

/// <summary>
/// <see cref="IXaDiagnosticsManagement.ECUDiagnostics202Settings"/>
/// </summary>
IXaECUDiagnostics202Settings IXaDiagnosticsManagement.ECUDiagnostics202Settings
{
get {
if (m_STAInvoker.InvokeRequired == true)
{
STAInvoker.STACallWrapper<IXaECUDiagnostics202Settings> call = (STAInvoker.STACallWrapper<IXaECUDiagnostics202Settings>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IXaECUDiagnostics202Settings>), this, "torneTec.ToolAutomation.ControlDeskNG.IXaDiagnosticsManagement.get_ECUDiagnostics202Settings");
return m_STAInvoker.Call<IXaECUDiagnostics202Settings>(call);
}
using (new AutomationFlag(true))
return ECUDiagnostics202Settings;
}
}

/// <summary>
/// <see cref="IXaDiagnosticsManagement.ShowComplexDataStructureEnabled"/>
/// </summary>
bool IXaDiagnosticsManagement.ShowComplexDataStructureEnabled
{
get {
if (m_STAInvoker.InvokeRequired == true)
{
// Bool properties use the same wrapper types with bool as the type argument; the pattern is
// otherwise identical to the enumeration properties.
STAInvoker.STACallWrapper<bool> call = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.ToolAutomation.ControlDeskNG.IXaDiagnosticsManagement.get_ShowComplexDataStructureEnabled");
return m_STAInvoker.Call<bool>(call);
}
using (new AutomationFlag(true))
return ShowComplexDataStructureEnabled;
}
set {
if (m_STAInvoker.InvokeRequired == true)
{
STAInvoker.STACallWrapperVoid<bool> call = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.ToolAutomation.ControlDeskNG.IXaDiagnosticsManagement.set_ShowComplexDataStructureEnabled");
m_STAInvoker.Call<bool>(call, value);
}
else
{
using (new AutomationFlag(true))
ShowComplexDataStructureEnabled = value;
}
}
}

/// <summary>
/// <see cref="IXaDiagnosticsManagement.ShowHexServiceEnabled"/>
/// </summary>
bool IXaDiagnosticsManagement.ShowHexServiceEnabled
{
get {
if (m_STAInvoker.InvokeRequired == true)
{
STAInvoker.STACallWrapper<bool> call = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.ToolAutomation.ControlDeskNG.IXaDiagnosticsManagement.get_ShowHexServiceEnabled");
return m_STAInvoker.Call<bool>(call);
}
using (new AutomationFlag(true))
return ShowHexServiceEnabled;
}
set {
if (m_STAInvoker.InvokeRequired == true)
{
STAInvoker.STACallWrapperVoid<bool> call = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.ToolAutomation.ControlDeskNG.IXaDiagnosticsManagement.set_ShowHexServiceEnabled");
m_STAInvoker.Call<bool>(call, value);
}
else
{
using (new AutomationFlag(true))
ShowHexServiceEnabled = value;
}
}
}

/// <summary>
/// <see cref="IXaDiagnosticsManagement.UseProtocolAndPhysicalConnectionFromDatabaseEnabled"/>
/// </summary>
bool IXaDiagnosticsManagement.UseProtocolAndPhysicalConnectionFromDatabaseEnabled
{
get {
if (m_STAInvoker.InvokeRequired == true)
{
STAInvoker.STACallWrapper<bool> call = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.ToolAutomation.ControlDeskNG.IXaDiagnosticsManagement.get_UseProtocolAndPhysicalConnectionFromDatabaseEnabled");
return m_STAInvoker.Call<bool>(call);
}
using (new AutomationFlag(true))
return UseProtocolAndPhysicalConnectionFromDatabaseEnabled;
}
set {
if (m_STAInvoker.InvokeRequired == true)
{
STAInvoker.STACallWrapperVoid<bool> call = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.ToolAutomation.ControlDeskNG.IXaDiagnosticsManagement.set_UseProtocolAndPhysicalConnectionFromDatabaseEnabled");
m_STAInvoker.Call<bool>(call, value);
}
else
{
using (new AutomationFlag(true))
UseProtocolAndPhysicalConnectionFromDatabaseEnabled = value;
}
}
}
#region IXaDiagnosticsManagement

        /// <summary>
        /// <see cref="IXaDiagnosticsManagement.DisplayNameType"/>
        /// </summary>
        public DiagnosticsDisplayNameType DisplayNameType
        {
            // Reads straight from generalOptions, so a SetDiagPropertyObjects call changes what
            // this getter reports.
            get
            {
                return generalOptions.DisplayNameType;
            }
            set
            {
                // Rejects a value that is not a declared member of the enumeration before
                // generalOptions is changed, so a failed set leaves the stored option untouched.
                CheckValidEnumerationValue(typeof(DiagnosticsDisplayNameType), value);
                generalOptions.DisplayNameType = value;
            }
        }

        /// <summary>
        /// <see cref="IXaDiagnosticsManagement.ShowComplexDataStructureEnabled"/>
        /// </summary>
        public bool ShowComplexDataStructureEnabled
        {
            get
            {
                // No validation is needed here because a bool has no out-of-range values.
                return generalOptions.ShowComplexDataStructureEnabled;
            }
            set
            {
                generalOptions.ShowComplexDataStructureEnabled = value;
            }
        }

        /// <summary>
        /// <see cref="IXaDiagnosticsManagement.DefaultNumericDisplayMode"/>
        /// </summary>
        public DiagnosticsDefaultNumericDisplayMode DefaultNumericDisplayMode
        {
            get
            {
                return generalOptions.DefaultNumericDisplayMode;
            }
            set
            {
                // Same check as DisplayNameType: an undefined value throws ArgumentException and
                // the stored mode keeps its previous value.
                CheckValidEnumerationValue(typeof(DiagnosticsDefaultNumericDisplayMode), value);
                generalOptions.DefaultNumericDisplayMode = value;
            }
        }

        /// <summary>
        /// <see cref="IXaDiagnosticsManagement.UseProtocolAndPhysicalConnectionFromDatabaseEnabled"/>
        /// </summary>
        public bool UseProtocolAndPhysicalConnectionFromDatabaseEnabled
        {
            get
            {
                return generalOptions.UseProtocolAndPhysicalConnectionFromDatabaseEnabled;
            }
            set
            {
            }
        }

        /// <summary>
        /// <see cref="IXaDiagnosticsManagement.ShowHexServiceEnabled"/>
        /// </summary>
        public bool ShowHexServiceEnabled
        {
            get
            {
                return generalOptions.ShowHexServiceEnabled;
            }
            set
            {
            }
        }

        /// <summary>
        /// <see cref="IXaDiagnosticsManagement.ECUDiagnostics201Settings"/>
        /// </summary>
        public IXaECUDiagnostics201Settings ECUDiagnostics201Settings
        {
            get
            {
                // Each read creates a new settings object, so two reads return two distinct
                // instances.
                return new XaECUDiagnostics201Settings();
            }
        }

        /// <summary>
        /// <see cref="IXaDiagnosticsManagement.ECUDiagnostics202Settings"/>
        /// </summary>
        public IXaECUDiagnostics202Settings ECUDiagnostics202Settings
        {
            get
            {
                // Like ECUDiagnostics201Settings, each read creates a new instance.
                return new XaECUDiagnostics202Settings();
            }
        }

        #endregion

        /// <summary>
        /// value arrives boxed as object; Enum.IsDefined requires it to be of the enumeration's
        /// type or its underlying type, and accepts only values that match a declared member.
        /// </summary>
        private void CheckValidEnumerationValue(Type enumerationType, object value)
        {
            // A combination of flag values that is not itself declared, or any numeric value that
            // no member has, counts as undefined and is rejected here.
            if (Enum.IsDefined(enumerationType, value) == false)
            {
                throw new ArgumentException();
            }
        }

        public void SetDiagPropertyObjects(IDSCDiagnosticGeneralPropertyObject diagnosticsManagementProperties, IDiagnosticsManagementDevicePropertiesCommiter diagnosticsManagementDevicePropertiesCommiter) {

            // Replaces the options object as a whole; property reads and writes made after this
            // call go to the new object built from the given property object and committer.
            generalOptions = new DiagnosticsGeneralOptions(diagnosticsManagementProperties, diagnosticsManagementDevicePropertiesCommiter);
        }
    }
}
