/*
 * At start, saves three strings with CollectionPrefs under the key "Array", reads them back and
 * prints each one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        string[] val = new string[3] { "hello", "john", "smith" };
        CollectionPrefs.setStrings("Array", val);
        ICollection<string> vals = CollectionPrefs.getStrings("Array");
        foreach (string s in vals)
            print(s);
    }
}
