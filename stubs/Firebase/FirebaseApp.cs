// Stand-in for the Firebase SDK (Firebase): the dependency check, which always finds everything available.
using System.Threading.Tasks;

namespace Firebase
{
    /// <summary>
    /// Whether the services that Firebase needs are there.
    /// </summary>
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    /// <summary>
    /// The Firebase app.
    /// </summary>
    public static class FirebaseApp
    {
        /// <summary>
        /// A task already done, with <see cref="DependencyStatus.Available"/>.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}
