/*
 * Keeps the signed-in user in memory, copies it to DataService, and stores it in local storage
 * under one key so that Initialize can restore it after a reload. Login stores the server's user,
 * then navigates to the returnUrl query value or to the root. Logout clears all three copies and
 * goes to the login page. User-management calls pass straight to the HTTP service, except that
 * updating or deleting the signed-in user also updates or ends the session.
 */
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Account;

namespace DorlaBex.Shared.Services
{
    /// <summary>
    /// Holds the signed-in user, keeps it in local storage so a reload keeps the session, and
    /// hands it to DataService, whose calls read the token from there.
    /// </summary>
    public class AccountService : IAccountService
    {
        private const string UserKey = "user";

        private readonly IHttpService _httpService;
        private readonly NavigationManager _navigationManager;
        private readonly ILocalStorageService _localStorageService;
        private readonly IAlertService _alertService;

        public User User { get; private set; }

        public AccountService(IHttpService httpService, NavigationManager navigationManager,
            ILocalStorageService localStorageService, IAlertService alertService)
        {
            _httpService = httpService;
            _navigationManager = navigationManager;
            _localStorageService = localStorageService;
            _alertService = alertService;
        }

        public async Task Initialize()
        {
            // User stays null until this runs, so a stored session only takes effect after
            // Initialize.
            SetUser(await _localStorageService.GetItem<User>(UserKey));
        }

        public async Task ValidateToken()
        {
            if (User == null) return;
            // A 401 from the server logs out inside HttpService.
            await _httpService.Get<object>("/login/validate");
        }

        public async Task Login(Login model)
        {
            try
            {
                // If the post throws, SetUser is skipped and the previous user stays. A 401 makes
                // HttpService log out and return null, so User ends up null here. SetUser runs
                // before the storage write, so later requests already carry the new token.
                SetUser(await _httpService.Post<User>("/login", model));
            }
            catch (Exception e)
            {
                _alertService.AlertSubject.Next(new Alert { Message = e.Message, Type = EAlertType.Error });
                throw;
            }
            await _localStorageService.SetItem(UserKey, User);

            // Without a returnUrl query value, the user lands on the root.
            var returnUrl = _navigationManager.QueryString("returnUrl") ?? "/";
            _navigationManager.NavigateTo(returnUrl);
        }

        public async Task Logout()
        {
            // The user is cleared before storage is touched, so any request made meanwhile carries
            // no token.
            SetUser(null);
            await _localStorageService.RemoveItem(UserKey);
            _navigationManager.NavigateTo("login");
        }

        public async Task Register(AddUser model)
        {
            await _httpService.Post("/users/register", model);
        }

        public async Task<IList<User>> GetAll()
        {
            return await _httpService.Get<IList<User>>("/users");
        }

        public async Task<User> GetById(int id)
        {
            return await _httpService.Get<User>($"/users/{id}");
        }

        public async Task Update(int id, EditUser model)
        {
            await _httpService.Put($"/users/{id}", model);

            // The signed-in user's own record changed: keep the stored session in step.
            if (id == User?.Id)
            {
                User.loginname = model.Username;
                User.userFirstNames = model.FirstName;
                User.userSurName = model.LastName;
                await _localStorageService.SetItem(UserKey, User);
            }
        }

        public async Task Delete(int id)
        {
            await _httpService.Delete($"/users/{id}");

            // Deleting the signed-in user ends the session.
            if (id == User?.Id)
                await Logout();
        }

        private void SetUser(User user)
        {
            User = user;
            // DataService.User is a static copy, so every change of User must go through here to
            // keep the two in step.
            DataService.User = user;
        }
    }
}
