/*
 * Holds a status string and an int-keyed info dictionary, which the constructor creates empty
 * rather than null.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ResponseStatus {

    private string Status;

    public Dictionary<int, string> info;

    public ResponseStatus() {
        info = new Dictionary<int, string>();
    }

    public string status {
        get { return Status; }
        set { Status = value; }
    }
}
