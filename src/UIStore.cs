/*
 * Panel component whose Start and Update hooks are empty.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class UIStore : UI
{
    private void Start()
    {

    }
    private void Update()
    {
    }
}
