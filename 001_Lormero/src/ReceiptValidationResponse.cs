/*
 * Wraps a receipt validation reply, either read from a dictionary with status, content and message
 * keys or built directly from values. On success the content string is parsed as JSON into
 * ReceiptValidationSuccessResponse, which Response exposes. Otherwise content is kept raw and
 * Response is null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class ReceiptValidationResponse
{
    private const string CONTENT = "content";
    private const string MESSAGE = "message";
    private const string STATUS = "status";

    public readonly object content;
    public readonly ReceiptValidationStatus status;
    public readonly string message;

    public ReceiptValidationSuccessResponse Response => content as ReceiptValidationSuccessResponse;
    public ReceiptValidationResponse(object response)
    {
        Dictionary<object, object> responseDictionary = (Dictionary<object, object>)response;

        // The status comes boxed as a long, so it is unboxed to long before the enum cast. A
        // missing key or a different boxed type throws.
        status = (ReceiptValidationStatus)(long)responseDictionary[STATUS];
        if (status == ReceiptValidationStatus.Success)
        {
            content = JsonConvert.DeserializeObject<ReceiptValidationSuccessResponse>((string)responseDictionary[CONTENT]);
        }
        else
        {
            content = responseDictionary[CONTENT];
        }
        message = responseDictionary[MESSAGE] as string;

        Debug.Log(this);
    }

    public ReceiptValidationResponse(object content, ReceiptValidationStatus status, string message)
    {
        this.status = status;
        this.message = message;
        this.content = content;
    }

    public override string ToString() => $"Content={content}, Status={status}, Message={message}";
}
