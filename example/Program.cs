/*
 * Seeds an in-memory Host with a courier-role user named like the department code and one cancel
 * cause, then prints what the Plugin.App extensions resolve from it.
 */
#:project ../src/Plugin.App.csproj
using LazyCache;
using Plugin.App.Extensions;
using Resto.Front.Api;

var host = new Host { DepartmentId = Guid.NewGuid(), DepartmentCode = "101" };
host.Users.Add(new User { Name = "101", Roles = { new Named { Name = "Курьер" } } });
host.CancelCauses.Add(new Named { Name = "Другое" });
var cache = new CachingService();
Console.WriteLine($"Department {host.GetDepartmentId()} {host.GetDepartmentCode()}");
Console.WriteLine($"Courier {host.GetCourier(cache).Name}, cancel cause {host.GetCancelCause(cache).Name}");
