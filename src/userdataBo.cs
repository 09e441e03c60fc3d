/*
 * Bundles one gangBO and a slot list, both created fresh so that neither starts null.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class userdataBo
{
    public gangBO objGang = new gangBO();
    public List<slotsBo> slotsList;
        
    public userdataBo() {
        slotsList = new List<slotsBo>();
    }
}
