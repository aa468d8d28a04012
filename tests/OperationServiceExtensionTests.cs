/*
 * Checks the Plugin.App extensions on an in-memory Host; xUnit makes a new instance per test, so
 * users, causes and cache start empty each time.
 */
using LazyCache;
using LazyCache.Providers;
using Microsoft.Extensions.Caching.Memory;
using Plugin.App.Extensions;
using Resto.Front.Api;
using System;
using Xunit;

namespace Plugin.App.Tests
{
    public class OperationServiceExtensionTests
    {
        private readonly Host host = new Host { DepartmentId = Guid.NewGuid(), DepartmentCode = "77" };
        /// <summary>
        /// A private MemoryCache keeps cached entries from leaking between tests.
        /// </summary>
        private readonly IAppCache cache = new CachingService(new MemoryCacheProvider(new MemoryCache(new MemoryCacheOptions())));

        private User AddUser(string name, string role)
        {
            var user = new User { Name = name, Roles = { new Named { Name = role } } };
            host.Users.Add(user);
            return user;
        }

        [Fact]
        public void GivesDepartmentIdAndCode()
        {
            Assert.Equal(host.DepartmentId.ToString(), host.GetDepartmentId());
            Assert.Equal("77", host.GetDepartmentCode());
        }

        [Fact]
        public void FindsCourierByDepartmentCodeElseByRoleAndCachesIt()
        {
            // No users means no courier and an ArgumentException; the roles below differ in case,
            // so matching ignores case.
            Assert.Throws<ArgumentException>(() => host.GetCourier(cache));
            AddUser("77", "Кассир");
            var byRole = AddUser("Иван", "КУРЬЕР");
            Assert.Same(byRole, host.GetCourier(cache));
            var byCode = AddUser("77", "курьер");
            // Still byRole: the cached Courier entry hides the new user until it is removed.
            Assert.Same(byRole, host.GetCourier(cache));
            cache.Remove("Courier");
            Assert.Same(byCode, host.GetCourier(cache));
        }

        [Fact]
        public void PicksOnlyCauseThenDataRemovalThenOther()
        {
            foreach (var name in new[] { "Опоздание", "Удаление данных в ресторане", "ДРУГОЕ" })
            {
                var cause = new Named { Name = name };
                host.CancelCauses.Add(cause);
                // Clearing the entry forces a fresh pick: the sole cause, then data removal over
                // it, then the other cause over both.
                cache.Remove("CancelCause");
                Assert.Same(cause, host.GetCancelCause(cache));
            }
        }
    }
}
