/*
 * Contract for a custom-template native ad client: template ID, text and image assets by key,
 * listing asset names, click and impression reporting.
 */
namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();
        byte[] GetImageByteArray(string key);
        List<string> GetAvailableAssetNames();
        string GetText(string key);
        void PerformClick(string assetName);
        void RecordImpression();
    }
}
