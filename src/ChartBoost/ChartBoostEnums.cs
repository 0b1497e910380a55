namespace ChartboostSDK
{
    /// <summary>
    /// Chartboost status bar behavior.
    /// </summary>
    public enum CBStatusBarBehavior
    {
        /// <summary>
        /// Ignore the status bar.
        /// </summary>
        Ignore = 0,

        /// <summary>
        /// Respect only if native navigation buttons are used.
        /// </summary>
        RespectButtons = 1,

        /// <summary>
        /// Always respect the status bar.
        /// </summary>
        Respect = 2
    }

    /// <summary>
    /// Chartboost impression errors.
    /// </summary>
    public enum CBImpressionError
    {
        /// <summary>
        /// An internal error occurred in the Chartboost SDK.
        /// </summary>
        Internal = 0,

        /// <summary>
        /// No network connectivity.
        /// </summary>
        InternetUnavailable = 1,

        /// <summary>
        /// Too many simultaneous HTTP connections running.
        /// </summary>
        TooManyConnections = 2,

        /// <summary>
        /// Incorrect interface orientation in the calling game.
        /// </summary>
        WrongOrientation = 3,

        /// <summary>
        /// First session interstitials not allowed.
        /// </summary>
        FirstSessionInterstitialsDisabled = 4,

        /// <summary>
        /// Network request to initialize the Chartboost SDK have failed.
        /// </summary>
        NetworkFailure = 5,

        /// <summary>
        /// No impression was found.
        /// </summary>
        NoAdFound = 6,

        /// <summary>
        /// An impression is already visible.
        /// </summary>
        ImpressionAlreadyVisible = 8,

        /// <summary>
        /// Chartboost SDK have not yet been started.
        /// </summary>
        NoHostActivity = 9,

        /// <summary>
        /// User click the "close" button on the 3.x close button.
        /// </summary>
        UserCancellation = 10,

        /// <summary>
        /// An invalid location was used.
        /// </summary>
        InvalidLocation = 11,

        /// <summary>
        /// The specified video is unavailable.
        /// </summary>
        VideoUnAvailable = 12,

        /// <summary>
        /// Missing video Id.
        /// </summary>
        VideoIdMissing = 13,

        /// <summary>
        /// Error playing the reward video.
        /// </summary>
        ErrorPlayingVideo = 14,

        /// <summary>
        /// The server response was invalid.
        /// </summary>
        InvalidResponse = 15,

        /// <summary>
        /// Failed to download impression assets.
        /// </summary>
        AssetsDownloadFailure = 16,

        /// <summary>
        /// Failed to create the view content for the impression.
        /// </summary>
        ErrorCreatingView = 17,

        /// <summary>
        /// Failed to display the impression.
        /// </summary>
        ErrorDisplayingView = 18
    }

    /// <summary>
    /// Chartboost level achieve.
    /// </summary>
    public enum CBLevelType
    {
        /// <summary>
        /// Highest level reached in the game.
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1,
        /// <summary>
        /// Current area number in the game.
        /// </summary>
        CURRENT_AREA = 2,
        /// <summary>
        /// Character level achieved in the game.
        /// </summary>
        CHARACTER_LEVEL = 3,
        /// <summary>
        /// Other level achieve with sequel.
        /// </summary>
        OTHER_SEQUENTIAL = 4,
        /// <summary>
        /// Other level achieve without sequel.
        /// </summary>
        OTHER_NONSEQUENTIAL = 5
    }
}
