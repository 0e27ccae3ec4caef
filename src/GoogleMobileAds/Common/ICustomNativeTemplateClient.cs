/*
 * Contract for reading a custom native template ad's assets by key, as text or as image bytes,
 * listing asset names, and recording clicks and impressions.
 */
using System.Collections.Generic;

using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    internal interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
