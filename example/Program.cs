// The host's part: registers the stand-in services, creates the extension's classes and calls them.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using torneTec.Common;
using torneTec.Common.Configuration;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.HelpAccess;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces;
using torneTec.Common.ServiceProvider;
using torneTec.DiagnosticsManagementExtensions;
using torneTec.DiagnosticsManagementExtensions.AdvancedSettings;
using torneTec.DiagnosticsManagementExtensions.Serialization;
using torneTec.InterfaceDefinitions.PlatformManagement.Internal;
using torneTec.PlatformManagement.Automation;
using torneTec.ToolAutomation.ControlDeskNG;
using torneTec.ToolAutomation.DiagnosticsManagement;

internal static class Program
{
    /// <summary>
    /// Main runs in a single-threaded apartment, which WPF windows such as the flash dialog
    /// require.
    /// </summary>
    [STAThread]
    private static int Main(string[] args)
    {
        var store = new SettingsStore();
        ServiceProvider.Register(store);
        ServiceProvider.Register(new HelpManager());
        ServiceProvider.Register(new ComponentServices());

        // Only the first argument picks the command. With no arguments, FirstOrDefault gives null,
        // which matches no case, so the usage text is printed and 2 is returned.
        switch (args.FirstOrDefault())
        {
            case "advanced-settings":
                StartAdvancedSettings();
                return 0;
            case "automation":
                // Every argument after the command word is an assignment, so "automation
                // OdxVersion=Odx_2_0_1" passes a one-element array.
                RunAutomation(store, args.Skip(1).ToArray());
                return 0;
            case "flash":
                StartFlashDialog();
                return 0;
            default:
                // Exit code 2 marks a bad command. The commands return 0 even when an assignment
                // was rejected, because Assign only prints rejections.
                Console.Error.WriteLine("usage: Example.exe advanced-settings | automation [Name=Value ...] | flash");
                return 2;
        }
    }

    private static void StartAdvancedSettings()
    {
        // Apply is called only when StartDialog reports through its out parameter that a value
        // changed.
        var settings = new AdvancedSettings();
        settings.Initialize();
        settings.StartDialog(out bool changed);
        if (changed)
        {
            settings.Apply();
        }

        Console.WriteLine("changed: " + changed);
        // The configurator is printed with its class type, so Print lists every public property of
        // the class, the inherited ones included.
        var configurator = new CmnDSConfigurationConfigurator();
        configurator.ResetValuesToConfiguration();
        Print(typeof(CmnDSConfigurationConfigurator), configurator);
    }

    private static void RunAutomation(SettingsStore store, string[] assignments)
    {
        var committer = new DevicePropertiesCommitter();
        // store implements both IReadSettings and IWriteSettings and fills both constructor
        // arguments. The same committer goes into the options and into SetDiagPropertyObjects.
        var management = new XaDiagnosticsManagement(new DiagnosticsGeneralOptions(new DiagnosticGeneralPropertyObject(store, store), committer));
        // As when a project is loaded, the host hands in the device's property objects.
        ((IDiagnosticsManagementPropertyAccessor)management).SetDiagPropertyObjects(new DiagnosticGeneralPropertyObject(store, store), committer);

        // A script calls from its own thread; the objects marshal the calls to the STA thread.
        var script = new Thread(() =>
        {
            IXaDiagnosticsManagement xa = management;
            // Assign tries these pairs in order and takes the first interface that declares the
            // name. For example, DisplayNameType lands on the management object and OdxVersion
            // lands on the 202 defaults configuration.
            var targets = new[]
            {
                (typeof(IXaDiagnosticsManagement), (object)xa),
                (typeof(IXaECUDiagnostics202Settings), xa.ECUDiagnostics202Settings),
                (typeof(IXaECUDiagnostics202DefaultsConfiguration), xa.ECUDiagnostics202Settings.DefaultsConfiguration),
            };
            // Assignments run in the order given, so a later one to the same property overrides an
            // earlier one.
            foreach (var assignment in assignments)
            {
                Assign(targets, assignment);
            }

            foreach (var (type, target) in targets)
            {
                Print(type, target);
            }

            // The 201 defaults are not in targets, so they are printed but no assignment can reach
            // them.
            Print(typeof(IXaECUDiagnostics201DefaultsConfiguration), xa.ECUDiagnostics201Settings.DefaultsConfiguration);
        });
        script.Start();
        script.Join();

        // The handlers are attached in this order. The first and third print "null" for a null
        // session, and the second throws InvalidOperationException on every call.
        management.FlashSessionProgressInfoReceived += (platform, session, progress) => Console.WriteLine($"Script 1: {session?.ToString() ?? "null"} progress {progress}");
        management.FlashSessionProgressInfoReceived += (platform, session, progress) => throw new InvalidOperationException("script 2 fails");
        management.FlashSessionProgressInfoReceived += (platform, session, progress) => Console.WriteLine($"Script 3: {session?.ToString() ?? "null"} progress {progress}");
        management.FlashSessionResponseReceived += (platform, session, response) => Console.WriteLine($"Script 1: {session?.ToString() ?? "null"} response {response?.ToString() ?? "null"}");
        management.FlashSessionTerminated += (platform, session) => Console.WriteLine($"Script 1: {platform?.ToString() ?? "null"} {session?.ToString() ?? "null"} terminated");
        var flashSession = new FlashSessionStandIn("FlashSession1");
        IDiagnosticsManagementEvents events = management;
        events.FireFlashSessionProgressInfoReceived(flashSession, flashSession, 50);
        // The response is a string, which does not implement
        // IPmECUDiagnostics2FlashSessionResponse, although the Fire method accepts any object.
        events.FireFlashSessionResponseReceived(flashSession, flashSession, "not a response");
        events.FireFlashSessionTerminated(new FlashSessionStandIn("Platform1"), flashSession);
    }

    private static void Assign((Type, object)[] targets, string assignment)
    {
        // The split stops at the first '=', so "Path=a=b" gives the name Path and the value "a=b".
        // An argument without '=' gives one part.
        var parts = assignment.Split(new[] { '=' }, 2);
        // When no interface declares the name, FirstOrDefault returns a tuple of nulls, which the
        // next check catches. The name lookup is case-sensitive.
        var (type, target) = targets.FirstOrDefault(t => t.Item1.GetProperty(parts[0]) != null);
        // A missing value, as in "OdxVersion" alone, is reported the same way as an unknown name.
        if (type == null || parts.Length < 2)
        {
            Console.WriteLine($"{assignment}: no such option");
            return;
        }

        var property = type.GetProperty(parts[0]);
        try
        {
            // Enum names are parsed case-sensitively: "Odx_2_0_1" is accepted and "odx_2_0_1" is
            // rejected. A number such as "9" also parses, without being checked against the
            // defined names. Convert.ChangeType handles the other types: "True" fits a bool, while
            // "yes" throws FormatException.
            var value = property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, parts[1]) : Convert.ChangeType(parts[1], property.PropertyType);
            property.SetValue(target, value);
            Console.WriteLine($"Set {type.Name}.{property.Name} = {value}");
        }
        catch (Exception e)
        {
            // An exception from a setter arrives wrapped in TargetInvocationException and is
            // unwrapped here. Parse errors arrive unwrapped and are shown as they are.
            e = (e as TargetInvocationException)?.InnerException ?? e;
            Console.WriteLine($"Rejected {assignment}: {e.GetType().Name}: {e.Message}");
        }
    }

    /// <summary>
    /// Only the public properties of the given type are read from target, and reflection promises
    /// no order. For an interface type, only the properties declared on that interface are listed.
    /// </summary>
    private static void Print(Type type, object target)
    {
        Console.WriteLine(type.Name + ":");
        foreach (var property in type.GetProperties())
        {
            string value;
            try
            {
                // Convert.ToString turns a null value into an empty string.
                value = Convert.ToString(property.GetValue(target));
            }
            catch (TargetInvocationException e)
            {
                value = $"{e.InnerException.GetType().Name}: {e.InnerException.Message}";
            }

            Console.WriteLine($"  {property.Name} = {value}");
        }
    }

    // Kept in its own method so that the other commands load no WPF.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void StartFlashDialog() => new FlashEcu().StartFlashDialog(new StandInFlashDevice(), IntPtr.Zero);
}
