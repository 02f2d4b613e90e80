namespace SytaRio.Core.Entities;

using Newtonsoft.Json;

/// <summary>
/// Message deserialized from JSON. The constants are the known values of Command, except
/// SignInCommandDestination, which is a value of Destination.
/// </summary>
public class InitMessage
{
    /// <summary>
    /// These strings are matched against the "command" JSON field, so they must stay identical to
    /// what the sender emits.
    /// </summary>
    public const string CardCreatedCommand = "virtualCardCreated";
    public const string CloseScreenCommand = "closeScreen";
    public const string AccountTerminatedCommand = "accountTerminated";
    public const string RefreshTokenCommand = "refreshToken";
    /// <summary>
    /// This is a Destination value, not a Command value, despite sitting with the command
    /// constants.
    /// </summary>
    public const string SignInCommandDestination = "signIn";

    /// <summary>
    /// Gets or sets the command.
    /// </summary>
    [JsonProperty("command")]
    public string Command { get; set; } = null!;

    /// <summary>
    /// Gets or sets the destination.
    /// </summary>
    [JsonProperty("destination")]
    public string? Destination { get; set; }
}
