/*
 * Wraps a string-to-string dictionary exposed as Response; the constructor creates it empty, and
 * the setter replaces the whole map by reference.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class respons
    {
        private Dictionary<String, String> _respons;

        public respons()
        {
            _respons = new Dictionary<String, string>();
        }

        public Dictionary<string, string> Response
        {
            get { return _respons; }
            set { _respons = value; }
        }
        
    }
