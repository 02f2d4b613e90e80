using System;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace Melvitix.Ios
{
	// @interface BLUContentManager : NSObject
	[BaseType (typeof(NSObject))]
	interface BLUContentManager
	{
		// @property (readonly, nonatomic, copy) NSString * _Nonnull APIKey;
		[Export ("APIKey")]
		string APIKey { get; }

		// @property (readonly, nonatomic, copy) NSString * _Nonnull APISecret;
		[Export ("APISecret")]
		string APISecret { get; }

		// -(instancetype _Nonnull)initWithKey:(NSString * _Nonnull)key secret:(NSString * _Nonnull)secret projectIdentifier:(NSString * _Nonnull)projectIdentifer __attribute__((objc_designated_initializer));
		[Export ("initWithKey:secret:projectIdentifier:")]
		IntPtr Constructor (string key, string secret, string projectIdentifer);

		/// <summary>
		/// Strongly typed view over WeakDelegate: it reads and writes the same weak native delegate
		/// slot, so the manager does not keep the assigned object alive. The app must hold its own
		/// reference to the delegate, or it can be collected and callbacks stop arriving. Assigning
		/// null clears the slot, which [NullAllowed] permits.
		/// </summary>
		[Wrap ("WeakDelegate")]
		[NullAllowed]
		BLUContentManagerDelegate Delegate { get; set; }

		// @property (nonatomic, weak) id _Nullable delegate;
		[NullAllowed, Export ("delegate", ArgumentSemantic.Weak)]
		NSObject WeakDelegate { get; set; }

		// @property (nonatomic) BOOL disableNotificiations;
		[Export ("disableNotificiations")]
		bool DisableNotificiations { get; set; }

		// @property (readonly, nonatomic, strong) NSURL * _Nonnull offersURL;
		[Export ("offersURL")]
		NSUrl OffersURL { get; }

		// @property (readonly, copy, nonatomic) NSString * _Nonnull projectIdentifier;
		[Export ("projectIdentifier")]
		string ProjectIdentifier { get; }

		// -(void)application:(UIApplication * _Nonnull)application didRecieveNotification:(NSDictionary * _Nonnull)userInfo;
		[Export ("application:didRecieveNotification:")]
		void Application (UIApplication application, NSDictionary userInfo);

		// -(void)application:(UIApplication * _Nonnull)aplication didRecieveLocalNotification:(UILocalNotification * _Nonnull)notification;
		[Export ("application:didRecieveLocalNotification:")]
		void Application (UIApplication aplication, UILocalNotification notification);

		// -(BOOL)isBluzoneNotification:(UILocalNotification * _Nonnull)notification;
		[Export ("isBluzoneNotification:")]
		bool IsBluzoneNotification (UILocalNotification notification);

		// -(BOOL)isBluzoneRemoteNotification:(NSDictionary * _Nonnull)userInfo;
		[Export ("isBluzoneRemoteNotification:")]
		bool IsBluzoneRemoteNotification (NSDictionary userInfo);

		// +(void)managerWithInviteToken:(NSString * _Nonnull)inviteToken completion:(void (^ _Nonnull)(BLUContentManager * _Nonnull, NSError * _Nullable))completion;
		[Static]
		[Export ("managerWithInviteToken:completion:")]
		void ManagerWithInviteToken (string inviteToken, Action<BLUContentManager, NSError> completion);

		// -(void)registerForRemoteNotificationsWithDeviceToken:(NSData * _Nonnull)deviceToken completion:(void (^ _Nonnull)(BOOL, NSError * _Nullable))completion;
		[Export ("registerForRemoteNotificationsWithDeviceToken:completion:")]
		void RegisterForRemoteNotificationsWithDeviceToken (NSData deviceToken, Action<bool, NSError> completion);

		// -(void)startBeaconMonitoring;
		[Export ("startBeaconMonitoring")]
		void StartBeaconMonitoring ();

		// -(void)stopBeaconMonitoring;
		[Export ("stopBeaconMonitoring")]
		void StopBeaconMonitoring ();
	}

	// @protocol BLUContentManagerDelegate <NSObject>
	[Protocol, Model]
	[BaseType (typeof (NSObject))]
	interface BLUContentManagerDelegate
	{
		// @required -(void)contentManager:(BLUContentManager * _Nonnull)manager didFailWithError:(NSError * _Nonnull)error;
		[Abstract]
		[Export ("contentManager:didFailWithError:")]
		void ContentManager (BLUContentManager manager, NSError error);

		// @required -(void)contentManager:(BLUContentManager * _Nonnull)manager didRecieveEvent:(BLUEvent * _Nonnull)event;
		[Abstract]
		[Export ("contentManager:didRecieveEvent:")]
		void ContentManager (BLUContentManager manager, BLUEvent @event);

		// @optional -(BOOL)contentManager:(BLUContentManager * _Nonnull)manager shouldDisplayAlertForNotification:(NSDictionary * _Nonnull)notification;
		[Export ("contentManager:shouldDisplayAlertForNotification:")]
		bool ContentManager (BLUContentManager manager, NSDictionary notification);

		// @required -(void)contentManagerDidStartMonitoringBeacons:(BLUContentManager * _Nonnull)manager;
		[Abstract]
		[Export ("contentManagerDidStartMonitoringBeacons:")]
		void ContentManagerDidStartMonitoringBeacons (BLUContentManager manager);
	}
}
