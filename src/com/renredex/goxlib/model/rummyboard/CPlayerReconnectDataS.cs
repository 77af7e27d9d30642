/*
 * Holds two int lists, cards and doubles, read by Unpack; Dump reports their sizes as text, and
 * Pack returns an empty SFSObject.
 */
using System;
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol.Serialization;
using com.renredex.goxlib.model.api;

namespace com.renredex.goxlib.model.rummyboard
{
    public class CPlayerReconnectDataS : SerializableSFSType, IQWebGLWrapper
    {
        public ArrayList cards;
        public ArrayList doubles;

        public CPlayerReconnectDataS()
        {
        }

        public SFSObject Pack()
        {
            SFSObject data = new SFSObject();

            return data;
        }

        public void Unpack(ISFSObject p_data)
        {
            // Each list is first reset to empty, so a missing or null key leaves an empty list
            // rather than the previous call's data.
            cards = new ArrayList();
            if (p_data.GetIntArray("cards") != null)
            {
                cards = Util.GetArrayListFromArray(p_data.GetIntArray("cards"));
            }
            doubles = new ArrayList();
            if (p_data.GetIntArray("doubles") != null)
            {
                doubles = Util.GetArrayListFromArray(p_data.GetIntArray("doubles"));
            }
        }

        public string Dump()
        {
            // Both fields are null before Unpack runs, which the null branches cover; with 13
            // cards and no doubles the output is "cards.count: 13\ndoubles.count: 0\n".
            string str = String.Empty;
            if (cards != null)
            {
                str += "cards.count: " + cards.Count + "\n";
            }
            else
            {
                str += "cards is null \n";
            }
            if (doubles != null)
            {
                str += "doubles.count: " + doubles.Count + "\n";
            }
            else
            {
                str += "doubles is null \n";
            }
           
            return str;
        }

    }
}
