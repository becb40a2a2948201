/*
 * Lazily created holder for the isMaptip flag. The first read of instance creates the single
 * object.
 */
using UnityEngine;

public class map_GlobaMessage 
{
    private static map_GlobaMessage _GlobaMessage;

    public static map_GlobaMessage instance
    {
        get
        {
            if (_GlobaMessage == null)
                _GlobaMessage = new map_GlobaMessage();
            return _GlobaMessage;
        }
        private set {
            _GlobaMessage = value;
        }
    }
    public bool isMaptip = false;
}
