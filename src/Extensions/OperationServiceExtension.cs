/*
 * Extension methods on the front API operation service that read the host restaurant's department
 * values and pick a courier user and a delivery cancel cause. Both lookups go through the supplied
 * cache under fixed keys with a two-hour expiry. The courier search relies on GetDepartmentCode.
 */
using LazyCache;
using Resto.Front.Api;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Plugin.App.Extensions
{
    public static class OperationServiceExtension
    {
        public static string GetDepartmentId(this IOperationService operationService)
        {
            return operationService.GetHostRestaurant().DepartmentId.ToString();
        }
        public static string GetDepartmentCode(this IOperationService operationService)
        {
            return operationService.GetHostRestaurant().DepartmentCode.ToString();
        }
        public static Resto.Front.Api.Data.Security.IUser GetCourier(this IOperationService operationService, IAppCache cache)
        {
            var roleName = "Курьер";
            // The code is read on every call, but the cache key does not include it, so a cached
            // courier is returned regardless of the current code.
            var departmentCode = operationService.GetDepartmentCode();
            return cache.GetOrAdd("Courier", () =>
            {
                // Both searches below consider only users of type Normal.
                var users = operationService.GetUsers().Where(q => q.Type.Equals(Resto.Front.Api.Data.Security.UserType.Normal)).ToList();
                // First choice is a user named exactly like the department code who holds a role
                // whose name equals the role name, ignoring case.
                var user = users.FirstOrDefault(q => q.Name.Equals(departmentCode) && operationService.GetUserRoles(q).Any(role => role.Name.Equals(roleName, StringComparison.OrdinalIgnoreCase)));
                // Если курьер по коду подразделения не найден, ищем по роли
                if (user != null)
                {
                    return user;
                }
                foreach (var item in users)
                {
                    // Regex.Escape turns this into a literal, case-insensitive substring test, so
                    // any role whose name contains the role name matches.
                    if(operationService.GetUserRoles(item).FirstOrDefault(q => Regex.IsMatch(q.Name, Regex.Escape(roleName),RegexOptions.IgnoreCase)) != null)
                    {
                        return item;
                    }
                }

                // This is reached only when no Normal user has such a role, and the exception
                // propagates to the caller of GetCourier.
                throw new ArgumentException("Не удалось найти пользоателя с ролью [Курьер]");
            }, TimeSpan.FromHours(2));

        }
        public static Resto.Front.Api.Data.Brd.IDeliveryCancelCause GetCancelCause(this IOperationService operationService, IAppCache cache)
        {
            return cache.GetOrAdd("CancelCause", () =>
            {
                var causes = operationService.GetDeliveryCancelCauses().ToList();
                // A single cause is used whatever its name.
                if (causes.Count == 1)
                {
                    return causes.FirstOrDefault();
                }
                // With several causes, a name containing the first phrase wins over the second
                // phrase; if neither matches, null is returned.
                var force = causes.FirstOrDefault(q => q.Name.ToLower().Contains("Другое".ToLower()));
                if(force == null){
                    force = causes.FirstOrDefault(q => q.Name.ToLower().Contains("Удаление данных в ресторане".ToLower()));
                }
           
                return force;
            },TimeSpan.FromHours(2));
        }
    }
}
