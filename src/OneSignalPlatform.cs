using System.Collections.Generic;

/// <summary>
/// One implementation per platform. GetTags and IdsAvailable return void, so any results arrive
/// outside these calls.
/// </summary>
public interface OneSignalPlatform {

   void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);
   void RegisterForPushNotifications();

   void SendTag(string tagName, string tagValue);
   void SendTags(IDictionary<string, string> tags);
   void GetTags();
   void DeleteTag(string key);
   void DeleteTags(IList<string> keys);
   void IdsAvailable();
   void SetSubscription(bool enable);
   void PostNotification(Dictionary<string, object> data);
   void SyncHashedEmail(string email);

    // iOS-only call: Will prompt the user for location permissions immediately as opposed to at the first
    // send tag with location request. Can be used to increase the likelihood your users will allow location access.
    void PromptLocation();
}
