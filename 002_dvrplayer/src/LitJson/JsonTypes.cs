/*
 * LitJson's shared type definitions: token and value kinds, internal parser grammar symbols, and
 * delegates for custom exporters and importers. It also defines `IJsonWrapper`, which lets one
 * object act as a list, a dictionary, an ordered dictionary or a scalar JSON value and write
 * itself back as JSON.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;

namespace LitJson
{
  internal enum Condition
  {
    InArray,
    InObject,
    NotAProperty,
    Property,
    Value
  }

  internal delegate void ExporterFunc(object obj, JsonWriter writer);
  /// <summary>
  /// The generic, typed exporter and importer delegates are public; the object-based forms are
  /// internal.
  /// </summary>
  public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

  internal delegate object ImporterFunc(object input);
  public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

  public delegate IJsonWrapper WrapperFactory();

  public interface IJsonWrapper : IList, ICollection, IDictionary, IEnumerable, IOrderedDictionary
  {
    bool IsArray { get; }
    bool IsBoolean { get; }
    bool IsDouble { get; }
    bool IsInt { get; }
    bool IsLong { get; }
    bool IsObject { get; }
    bool IsString { get; }

    bool GetBoolean();
    double GetDouble();
    int GetInt();
    JsonType GetJsonType();
    long GetLong();
    string GetString();

    void SetBoolean(bool val);
    void SetDouble(double val);
    void SetInt(int val);
    void SetJsonType(JsonType type);
    void SetLong(long val);
    void SetString(string val);

    string ToJson();
    void ToJson(JsonWriter writer);
  }

  public enum JsonToken
  {
    None,
    ObjectStart,
    PropertyName,
    ObjectEnd,
    ArrayStart,
    ArrayEnd,
    Int,
    Long,
    Double,
    String,
    Boolean,
    Null
  }

  public enum JsonType
  {
    None,
    Object,
    Array,
    String,
    Int,
    Long,
    Double,
    Boolean
  }

  internal enum ParserToken
  {
    /// <summary>
    /// Parser symbols start at 65536, one above the largest char value, so no symbol equals a
    /// single character code.
    /// </summary>
    None = 65536,
    Number,
    True,
    False,
    Null,
    CharSeq,
    Char,
    Text,
    Object,
    ObjectPrime,
    Pair,
    PairRest,
    Array,
    ArrayPrime,
    Value,
    ValueRest,
    String,
    End,
    Epsilon
  }

  internal struct PropertyMetadata
  {
    public MemberInfo Info;
    public bool IsField;
    public Type Type;
  }
}
