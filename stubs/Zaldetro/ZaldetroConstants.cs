// Stands in for the Zaldetro SDK's constants (ad and payment events).
namespace Zaldetro.Api
{
    public static class ZaldetroConstants
    {
        public enum AdEvent { AdEventLoaded, AdEventShowSuccess, AdEventClose, AdEventLoadFail }

        public enum PaymentEvent { PaymentSUCCESS, PaymentCANCEL, PaymentFAILED }
    }
}
