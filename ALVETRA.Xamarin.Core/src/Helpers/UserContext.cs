namespace ALVETRA.Xamarin.Core.Helpers
{
    /// <summary>
    /// The signed-in user of this process, restored from the saved settings.
    /// </summary>
    public class UserContext
    {
        public static UserContext Current { get; } = new UserContext();

        public string UserId { get; set; }

        public string UserName { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsAuthenticated => !string.IsNullOrEmpty(UserId);

        /// <summary>
        /// Takes the saved user's values; a null saved context signs the user out.
        /// </summary>
        public void Restore(UserContext saved)
        {
            UserId = saved?.UserId;
            UserName = saved?.UserName;
        }
    }
}
