/*
 * Feature key codes. Apart from None (0) and AcdLogOnOff (5), the codes lie between 560 and 599.
 * Page zones use 9990 plus the zone digit, so PageZone3 is 9993.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public enum LorritorFeatureKeyType : int    
    {
        None = 0,

        AcdLogOnOff = 5,
        ManualDayNight = 560,
        ServiceObserve = 561,
        AcdAgentWrap = 562,
        AcdAdmin = 563,
        Headset = 564,
        CallForward = 565,
        Redial = 566,
        CallForwardNoAnswer = 567,
        Monitor = 568,
        BackgroundAnnounce = 569,
        Conference = 570,
        PersonalGtg1 = 571,
        PersonalGtg2 = 572,
        PersonalGtg3 = 573,
        CallerId = 574,
        VirtualAnswer1 = 575,
        VirtualAnswer2 = 576,
        QuickPage = 577,
        MuteDnd = 578,
        Voicemail = 579,
        OverrideRing = 580,
        DoorUnlock = 581,    
        /// <summary>
        /// Codes 582 and 585 have no member, so casting either one gives an unnamed value.
        /// </summary>
        QuickSwitch = 583,
        AcctCode = 584,
        VideoAdaptor = 586,
        LoopKey = 587,

        /// <summary>
        /// OverHeadPage, at 599, is the highest code below the page zones.
        /// </summary>
        OverHeadPage = 599,
        PageZone0 = 9990,
        PageZone1 = 9991,
        PageZone2 = 9992,
        PageZone3 = 9993,
        PageZone4 = 9994,
        PageZone5 = 9995,
        PageZone6 = 9996,
        PageZone8 = 9998,
        PageZone9 = 9999
    }
}
