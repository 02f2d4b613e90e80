using Foundation;
using ObjCRuntime;
using CoreLocation;

namespace Melvitix.Ios
{
	// @interface BLUEvent : NSObject
	[BaseType (typeof(NSObject))]
	interface BLUEvent
	{
		// @property (copy, nonatomic) NSString * uuid;
		[Export ("uuid")]
		string Uuid { get; set; }

		// @property (copy, nonatomic) NSString * beaconid;
		[Export ("beaconid")]
		string Beaconid { get; set; }

		// @property (copy, nonatomic) NSString * campaignid;
		[Export ("campaignid")]
		string Campaignid { get; set; }

		// @property (copy, nonatomic) NSString * contentid;
		[Export ("contentid")]
		string Contentid { get; set; }

		// @property (copy, nonatomic) NSNumber * eventConfigProximity;
		[Export ("eventConfigProximity", ArgumentSemantic.Copy)]
		NSNumber EventConfigProximity { get; set; }

		// @property (copy, nonatomic) NSNumber * eventConfigInterval;
		[Export ("eventConfigInterval", ArgumentSemantic.Copy)]
		NSNumber EventConfigInterval { get; set; }

		// @property (copy, nonatomic) NSNumber * eventConfigDelay;
		[Export ("eventConfigDelay", ArgumentSemantic.Copy)]
		NSNumber EventConfigDelay { get; set; }

		// @property (copy, nonatomic) NSNumber * eventtype;
		[Export ("eventtype", ArgumentSemantic.Copy)]
		NSNumber Eventtype { get; set; }

		// @property (copy, nonatomic) NSNumber * major;
		[Export ("major", ArgumentSemantic.Copy)]
		NSNumber Major { get; set; }

		// @property (copy, nonatomic) NSNumber * minor;
		[Export ("minor", ArgumentSemantic.Copy)]
		NSNumber Minor { get; set; }

		// @property (copy, nonatomic) NSNumber * cloudmute;
		[Export ("cloudmute", ArgumentSemantic.Copy)]
		NSNumber Cloudmute { get; set; }

		// @property (copy, nonatomic) NSDictionary * eventContent;
		[Export ("eventContent", ArgumentSemantic.Copy)]
		NSDictionary EventContent { get; set; }

		// @property (copy, nonatomic) NSString * eventid;
		[Export ("eventid")]
		string Eventid { get; set; }

		// @property (copy, nonatomic) NSDate * time;
		[Export ("time", ArgumentSemantic.Copy)]
		NSDate Time { get; set; }

		// @property (nonatomic) CLProximity proximity;
		[Export ("proximity", ArgumentSemantic.Assign)]
		CLProximity Proximity { get; set; }

		// @property (copy, nonatomic) NSNumber * rssiThreshold;
		[Export ("rssiThreshold", ArgumentSemantic.Copy)]
		NSNumber RssiThreshold { get; set; }

		// @property (copy, nonatomic) NSNumber * contentSent;
		[Export ("contentSent", ArgumentSemantic.Copy)]
		NSNumber ContentSent { get; set; }
	}
}
