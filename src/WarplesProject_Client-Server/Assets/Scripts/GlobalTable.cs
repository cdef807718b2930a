/*
 * Empty MonoBehaviour that declares no fields or methods of its own.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;


public class GlobalTable : MonoBehaviour {
	
}
