// Stand-in for the Blazored.Modal package, which the package registry does not serve: TheaterApp
// only receives the service as a cascading value and calls none of its members.
namespace Blazored.Modal.Services;

public interface IModalService
{
}

public class ModalService : IModalService
{
}
