/*
 * Asynchronous account contract exposing the current User plus login, logout, token validation,
 * registration, update, deletion, listing and lookup by integer id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Account;

namespace DorlaBex.Shared.Interfaces;

public interface IAccountService
{
    User User { get; }

    Task Initialize();

    Task ValidateToken();

    Task Login(Login model);

    Task Logout();

    Task Update(int id, EditUser model);

    Task Delete(int id);

    Task Register(AddUser model);

    Task<IList<User>> GetAll();

    Task<User> GetById(int id);
}
