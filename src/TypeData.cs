/*
 * Generic helpers that look up members of the enum T by name or by number and count them;
 * StatusType is an enum they can be used with.
 */
using System;

public static class TypeData {

    // 特定のキーがあるか
    public static bool ContainsKey<T>(string targetKey)
    {
        foreach (T keyType in Enum.GetValues(typeof(T)))
        {
            if (keyType.ToString() == targetKey) { return true; }
        }
        return false;
    }

    // キーからタイプを検索( キー : 数値としても使用 )
    public static T KeyToType<T>(string targetKey)
    {
        // Enum.Parse throws for a name that does not match; ContainsKey checks the name first
        // without throwing.
        return (T)Enum.Parse(typeof(T), targetKey);
    }

    // 数値からタイプを検索( キー : 数値としても使用 )
    public static T NoToType<T>(int targetNo)
    {
        return (T)Enum.ToObject(typeof(T), targetNo);
    }

    //Tに定義されている数を返す
    public static int GetTypeNum<T>()
    {
        return Enum.GetValues(typeof(T)).Length;
    }


    public enum StatusType
    {
        HP,
        ATK,
        DEF,
        SPD,
    }

}
