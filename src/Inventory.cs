/*
 * Stores items in up to three numbered slots, with one item id per slot, a limit on occupied slots
 * and a per-slot capacity set from outside. An id keeps its slot while any item of it remains; a
 * new id takes the lowest free slot unless the limit has been reached. _IdSlotDic maps each id to
 * its slot, _slotItemDic holds each slot's items in insertion order, and ListItem rebuilds a
 * reused summary of attribute and count per slot. Removing takes the oldest item in a slot and
 * frees the slot when it becomes empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory : ComponentBase
{
    public enum ESlot
    {
        s1      = 1,
        s2      = 2,
        s3      = 3,

        /// <summary>
        /// Returned when no slot is available for an id.
        /// </summary>
        none    = -1,
    }
    public struct Entry
    {
        public Item.ItemAttibute    attribute;
        public int                  count;
    }
    private Dictionary<string, ESlot>           _IdSlotDic          = new Dictionary<string, ESlot>();
    private Dictionary<ESlot, List< Item >>     _slotItemDic        = new Dictionary<ESlot, List< Item >>();
    /// <summary>
    /// Reused buffer: ListItem returns this same dictionary each time and rebuilds its contents on
    /// every call.
    /// </summary>
    private Dictionary<ESlot, Entry >           _orderDic           = new Dictionary<ESlot, Entry>();

    private int                                 _slotLimit;
    private int                                 _slotCapacity;

    public int SlotLimit
    {
        set
        {
            _slotLimit      = value;
        }
    }

    public int SlotCapacity
    {
        set
        {
            _slotCapacity   = value;
        }
    }

    public void AddItemDebug(string id, int count)
    {
        for (int i = 0; i < count; i++)
        {
            var item  = Item.Create(id);
            item.SetVisible(false);
            // Items that do not fit are destroyed instead of being left hidden in the scene.
            if (!AddItem(item))
            {
                item.Destroy();
            }
        }
    }

    public bool AddItem(Item item)
    {
        var slot = EnsureSlot( item.Attribute.id );
        if( ESlot.none == slot )
        {
            return false;
        }

        if( !_slotItemDic.ContainsKey( slot ) )
        {
            _slotItemDic[slot]    = new List<Item>();
        }

        // With a capacity of 3 and three items of this id already stored, a fourth is refused.
        if( _slotItemDic[slot].Count == _slotCapacity )
        {
            return false;
        }

        // The id is mapped to its slot only after the capacity check passes.
        _IdSlotDic[item.Attribute.id]    = slot;
        _slotItemDic[slot].Add( item );

        return true;
    }

    public Item RemoveItemAt( ESlot slot )
    {
        if (_slotItemDic.ContainsKey(slot))
        {
            var lst      = _slotItemDic[slot];
            // The oldest item in the slot is taken first.
            var item     = lst[0];
            lst.RemoveAt(0);

            // When the last item leaves, both mappings are removed, so the slot becomes free for
            // any id.
            if( lst.Count == 0 )
            {
                _IdSlotDic.Remove( item.Attribute.id );
                _slotItemDic.Remove( slot );
            }

            return item;
        }

        return null;
    }

    public Dictionary< ESlot, Entry > ListItem()
    {
        _orderDic.Clear();

        foreach (var kvp in _slotItemDic)
        {
            var entry                   = new Entry();
            entry.attribute             = kvp.Value[0].Attribute;
            entry.count                 = kvp.Value.Count;
            _orderDic.Add( kvp.Key, entry );
        }

        return _orderDic;
    }

    public List<Item> ListOneAndRemoveAll()
    {
        // Stays null when the inventory is empty.
        List<Item > items                   = null;

        foreach (var lst in _slotItemDic.Values)
        {
            if( null == items )
            {
                items = new List<Item>();
            }
            // Keeps the first item of each slot and destroys the rest; afterwards every slot is
            // emptied.
            items.Add( lst[0] );
            lst.RemoveAt(0);

            foreach( var item in lst )
            {
                item.Destroy();
            }
        }

        _IdSlotDic.Clear();
        _slotItemDic.Clear();

        return items;
    }

    public float HoldingAndCapacityRatio(string id)
    {
        var slot = EnsureSlot(id);
        if (ESlot.none == slot)
        {
            // A new id that cannot get a slot is reported as full.
            return 1.0f;
        }

        List<Item> items = null;
        if( false == _slotItemDic.TryGetValue( slot, out items ) )
        {
            // A free slot assigned to an id with no items gives 0.
            return 0.0f;
        }

        // Two items with a capacity of 4 give 0.5.
        return items.Count / (float)_slotCapacity;
    }

    ESlot EnsureSlot( string id )
    {
        if( _IdSlotDic.ContainsKey( id ))
        {
            return _IdSlotDic[ id ];
        }

        // The limit counts occupied slots: with a limit of 2 and s1 and s2 in use, the result is
        // none even though s3 is free.
        if (_slotItemDic.Count == _slotLimit)
        {
            return ESlot.none;
        }

        // Free slots are tried in order s1, s2, s3.
        if (isSlotNotUsed(ESlot.s1))
        {
            return ESlot.s1;
        }

        if (isSlotNotUsed(ESlot.s2))
        {
            return ESlot.s2;
        }

        if (isSlotNotUsed(ESlot.s3))
        {
            return ESlot.s3;
        }

        return ESlot.none;
    }

    bool isSlotNotUsed( ESlot s )
    {
        return !_slotItemDic.ContainsKey(s);
    }

    public override string ToString()
    {
        string str    = "\t\tInventory\r\n";
        string items  = string.Empty;

        foreach (var lst in _slotItemDic.Values)
        {
            items += string.Format( "\t\t\t{0}:{1}\r\n", lst[0].Attribute.id, lst.Count );
        }

        return str + items;
    }
}
