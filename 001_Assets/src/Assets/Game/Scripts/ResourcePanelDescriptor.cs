/*
 * Holds resource-to-tab pairs set in the inspector. For a given tab index it returns the matching
 * resource kinds in array order, duplicates included, or an empty array when none match.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourcePanelDescriptor : MonoBehaviour {

    public ResourceTabDesc[] resourcesToDisplay;

    
    public ResourceKind[] getRresourcesToDisplayForTab( int tabIndex)
    {
        List<ResourceKind> res = new List<ResourceKind>();

        for( int i = 0; i < resourcesToDisplay.Length; i++ )
        {
            if( resourcesToDisplay[i].tabIndex == tabIndex )
            {
                res.Add(resourcesToDisplay[i].resource);
            }
        }

        return res.ToArray();
    }
}
