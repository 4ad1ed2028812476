/*
 * Holds one shared UTF-8 encoding and no other members.
 */
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

public static class CloudStorageHandler
{
    static readonly Encoding Encoder = Encoding.UTF8;
}
