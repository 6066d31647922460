/*
 * Empty marker attribute that carries no data or behaviour of its own.
 */
using UnityEngine;
using System;

public class ExcludeFromSubTriggers : System.Attribute {}
