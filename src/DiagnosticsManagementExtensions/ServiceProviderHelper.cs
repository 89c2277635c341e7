/*
 * Returns the first service from a new ServiceProvider that is a T, or default(T) if none matches.
 */
using torneTec.Common.ServiceProvider;

namespace torneTec.DiagnosticsManagementExtensions;

internal class ServiceProviderHelper
{
    public static T GetService<T>()
    {
        T service = default;
        var services = new ServiceProvider().Services;
        foreach (var registeredService in services)
        {
            if (registeredService.Service is T typedService)
            {
                service = typedService;
                break;
            }
        }

        return service;
    }
}
