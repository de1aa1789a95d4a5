/*
 * Shared state of the hidden object game: available items, the current set, the requested item and
 * recent ids.
 */
using System.Collections.Generic;

public class HiddenObjects
{
    public class Item
    {
        public string id;
        public string roomId;
    }

    public List<Item> availableItems = new List<Item>();
    public List<Item> currentItems = new List<Item>();
    public Item currentItem;
    public List<string> itemHistory = new List<string>();
}
