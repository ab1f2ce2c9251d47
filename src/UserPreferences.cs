/// <summary>
/// Store pages that the menu's and the gameplay's rate-us, more-apps and ad buttons open.
/// </summary>
public static class UserPreferences
{
    public static string rateUsLink = "https://play.google.com/store/apps/details?id=com.example.emergency.rescue.driver";
    public static string moreAppsLink = "https://play.google.com/store/apps/developer?id=com.example";
    public static string ad1Link = "https://play.google.com/store/apps/details?id=com.example.city.ambulance.rescue";
    public static string ad2Link = "https://play.google.com/store/apps/details?id=com.example.fire.truck.driver";
    public static string ad3Link = "https://play.google.com/store/apps/details?id=com.example.police.car.chase";
    public static string ad4Link = "https://play.google.com/store/apps/details?id=com.example.traffic.racer";
}
