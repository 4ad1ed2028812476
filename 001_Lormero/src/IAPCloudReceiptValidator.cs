/*
 * Produces a ReceiptValidationResponse for a purchased product by checking Application.isPlaying
 * on the main thread up to MAX_RETRY_COUNT times. It returns a Fail response whose text says
 * whether the app stopped playing or the retry count ran out.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Purchasing;
using Lormero.Ads.Utils;

public class IAPCloudReceiptValidator
{
    private const int MAX_RETRY_COUNT = 3;

    public static async Task<ReceiptValidationResponse> ValidatePurchase(Product product)
    {
        var operationsCount = 0;

        // Post-increment runs the body for counts 0, 1 and 2, so there are at most three checks.
        while (operationsCount++ < MAX_RETRY_COUNT)
        {
            // Application.isPlaying is read on the main thread because this method can run on a
            // pool thread through Task.Run in the fulfillment manager.
            var isAppPlaying = await MainThread.ScheduleTask(() => Application.isPlaying);
            
            if(!isAppPlaying)
                return CreateApplicationNotPlayingResponse();
        }
        return CreateMaxRetriesReachedResponse();

        ReceiptValidationResponse CreateMaxRetriesReachedResponse()
        {
            return new ReceiptValidationResponse
            ("Max retry count reached", ReceiptValidationStatus.Fail,$"Request failed {MAX_RETRY_COUNT} times");
        }
        ReceiptValidationResponse CreateApplicationNotPlayingResponse()
        {
            return new ReceiptValidationResponse
            ( "Application not playing", ReceiptValidationStatus.Fail,"Application not playing");
        }
    }
}
