/*
 * Stores string, int and float collections in Unity PlayerPrefs as one entry per element plus a
 * count entry. For a key K the count lives under "K.Count" and element i under "K[i]", so three
 * strings under "Names" write Names.Count=3 and Names[0] to Names[2]. Each setter first calls
 * DeletKey to clear the previous entries, and each getter reads the count (0 if absent) and
 * returns an array of that length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public static class CollectionPrefs
{
    //delete array from player prefbs
    public static void DeletKey(string Key)
    {
        // Reading the count with a default of 0 makes deletion do nothing for a key that was never
        // stored.
        int length = PlayerPrefs.GetInt(Key + ".Count", 0);
        for (int i = 0; i < length; i++)
        {
            PlayerPrefs.DeleteKey(Key + "[" + i + "]");
        }
        PlayerPrefs.DeleteKey(Key + ".Count");
    }

    //stroe string array in preferences
    public static void setStrings(string Key, ICollection<string> collection)
    {
        // Clearing first removes element keys beyond the new count; shrinking from 5 elements to 2
        // would otherwise leave K[2] to K[4] behind.
        DeletKey(Key);
        PlayerPrefs.SetInt(Key + ".Count", collection.Count);
        for (int i = 0; i < collection.Count; i++)
        {
            // ElementAt reads by position, so stored order follows the collection's enumeration
            // order.
            PlayerPrefs.SetString(Key + "[" + i + "]", collection.ElementAt(i));
        }
    }

    //load string array from references
    public static ICollection<string> getStrings(string Key)
    {
        int length = PlayerPrefs.GetInt(Key + ".Count", 0);
        string[] collection = new string[length];
        for (int i = 0; i < length; i++)
        {
            // An element key that is missing reads back as the PlayerPrefs default instead of
            // throwing.
            collection[i] = PlayerPrefs.GetString(Key + "[" + i + "]");
        }
        return (collection);
    }

    //stroe int array in preferences
    public static void setInt(string Key, ICollection<int> collection)
    {
        DeletKey(Key);
        PlayerPrefs.SetInt(Key + ".Count", collection.Count);
        for (int i = 0; i < collection.Count; i++)
        {
            PlayerPrefs.SetInt(Key + "[" + i + "]", collection.ElementAt(i));
        }
    }

    //load int array from references
    public static ICollection<int> getInt(string Key)
    {
        int length = PlayerPrefs.GetInt(Key + ".Count", 0);
        int[] collection = new int[length];
        for (int i = 0; i < length; i++)
        {
            collection[i] = PlayerPrefs.GetInt(Key + "[" + i + "]");
        }
        return (collection);
    }

    //stroe float array in preferences
    public static void setFloat(string Key, ICollection<float> collection)
    {
        DeletKey(Key);
        PlayerPrefs.SetInt(Key + ".Count", collection.Count);
        for (int i = 0; i < collection.Count; i++)
        {
            PlayerPrefs.SetFloat(Key + "[" + i + "]", collection.ElementAt(i));
        }
    }

    //load float array from references
    public static ICollection<float> getFloat(string Key)
    {
        int length = PlayerPrefs.GetInt(Key + ".Count", 0);
        float[] collection = new float[length];
        for (int i = 0; i < length; i++)
        {
            collection[i] = PlayerPrefs.GetFloat(Key + "[" + i + "]");
        }
        return (collection);
    }
}
