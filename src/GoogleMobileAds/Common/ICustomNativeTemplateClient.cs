using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Internal interface representing a custom native ad client.
    internal interface ICustomNativeTemplateClient
    {
        // Returns the template ID of the custom native ad instance.
        string GetTemplateId();

        // Return the image byte array for the supplied key.
        // If the key is invalid, null is returned.
        byte[] GetImageByteArray(string key);

        // Returns the list of available asset names.
        List<string> GetAvailableAssetNames();

        // Returns the placeholder text asset for the supplied key.
        // If the supplied key does not have any value text, null is returned.
        string GetText(String key);

        // Performs a click on the object in the UI.
        void PerformClick(string assetName);

        // Records an impression for this ad.
        void RecordImpression();
    }
}
