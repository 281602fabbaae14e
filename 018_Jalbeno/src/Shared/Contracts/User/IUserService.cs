/*
 * Asynchronous contract that creates a user and returns a CreateUserResponse.
 */
using System.Threading.Tasks;

namespace Jalbeno.Shared.Contracts.User
{
    public interface IUserService
    {
        Task<CreateUserResponse> Create(CreateUser user);
    }
}
