/*
 * Test component that gives reflection-based readers a mix of member kinds: a public field,
 * private serialized fields, an auto-property and getter methods.
 */
using UnityEngine;

/// <summary>
///  Intended for use with Component Property Getter
/// </summary>
public class PropertyGetterTestComponent : MonoBehaviour
{
    public int _intFieldPublic = 2;

    [SerializeField] private int _intField = 4;

    [SerializeField] private string _stringField = "asd";

    public int TestProperty { get; set; }

    public int TestGetIntField()
    {
        return _intField;
    }

    public string TestGetStringField()
    {
        return _stringField;
    }
}
