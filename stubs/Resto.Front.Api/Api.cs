// Stand-in for iikoFront's plugin API (Resto.Front.Api), which no registry serves: the members
// Plugin.App calls, and Host, a plain in-memory iikoFront that answers them.
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Security;
using System;
using System.Collections.Generic;

namespace Resto.Front.Api
{
    public interface IRestaurant
    {
        Guid DepartmentId { get; }
        string DepartmentCode { get; }
    }

    public interface IOperationService
    {
        IRestaurant GetHostRestaurant();
        IEnumerable<IUser> GetUsers();
        IEnumerable<IRole> GetUserRoles(IUser user);
        IEnumerable<IDeliveryCancelCause> GetDeliveryCancelCauses();
    }

    public class Named : IRole, IDeliveryCancelCause
    {
        public string Name { get; set; }
    }

    public class User : Named, IUser
    {
        public UserType Type { get; set; }
        public List<IRole> Roles { get; } = new List<IRole>();
    }

    public class Host : IOperationService, IRestaurant
    {
        public Guid DepartmentId { get; set; }
        public string DepartmentCode { get; set; }
        public List<User> Users { get; } = new List<User>();
        public List<IDeliveryCancelCause> CancelCauses { get; } = new List<IDeliveryCancelCause>();
        public IRestaurant GetHostRestaurant() => this;
        public IEnumerable<IUser> GetUsers() => Users;
        public IEnumerable<IRole> GetUserRoles(IUser user) => ((User)user).Roles;
        public IEnumerable<IDeliveryCancelCause> GetDeliveryCancelCauses() => CancelCauses;
    }
}

namespace Resto.Front.Api.Data.Security
{
    public enum UserType
    {
        Normal
    }

    public interface IUser
    {
        string Name { get; }
        UserType Type { get; }
    }

    public interface IRole
    {
        string Name { get; }
    }
}

namespace Resto.Front.Api.Data.Brd
{
    public interface IDeliveryCancelCause
    {
        string Name { get; }
    }
}
