/*
 * Base for serializable, cloneable option sets that fill themselves from a Profile. Subclasses
 * implement initialize, which reads each setting through the typed getters below, and Clone, which
 * copies the set. Each getter fetches the raw value for a key and returns it only when its runtime
 * type matches exactly; otherwise it returns the caller's default. A missing key, a null value, or
 * a value stored under another type therefore falls back to the default instead of throwing.
 */
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;
using System;

namespace com.renvonix.engineering
{
  [Serializable]
  public abstract class OptionsStructure : ICloneable
  {
    public abstract void initialize(com.renvonix.utils.Profile properties);

    public abstract object Clone();

    protected internal bool equalsDoubleValues(double first, double second)
    {
      // Two doubles count as equal when they differ by less than one millionth. For example,
      // 1.0000004 and 1.0 are equal, while 1.000002 and 1.0 are not.
      return Math.Abs(first - second) < 1.0 / 1000000.0;
    }

    protected internal bool getWorkspacePropertyBooleanValue(
      com.renvonix.utils.Profile properties,
      string key,
      bool defaultValue)
    {
      object obj = properties.getValue(key);
      // The type test also fails on null, so an absent key yields defaultValue.
      return !(obj is bool) ? defaultValue : (bool) obj;
    }

    protected internal double getWorkspacePropertyDoubleValue(
      com.renvonix.utils.Profile properties,
      string key,
      double defaultValue)
    {
      object obj = properties.getValue(key);
      // Only a boxed double matches. A stored int such as 5 is not converted, so the caller gets
      // defaultValue.
      return !(obj is double) ? defaultValue : (double) obj;
    }

    protected internal AngleUV getWorkspacePropertyAngleUVValue(
      com.renvonix.utils.Profile properties,
      string key,
      AngleUV defaultValue)
    {
      object obj = properties.getValue(key);
      return !(obj is AngleUV) ? defaultValue : (AngleUV) obj;
    }

    protected internal FontDescription getWorkspacePropertyFontDescriptionValue(
      com.renvonix.utils.Profile properties,
      string key,
      FontDescription defaultValue)
    {
      object obj = properties.getValue(key);
      return !(obj is FontDescription) ? defaultValue : (FontDescription) obj;
    }

    protected internal int getWorkspacePropertyIntValue(
      com.renvonix.utils.Profile properties,
      string key,
      int defaultValue)
    {
      object obj = properties.getValue(key);
      // A boxed long or double stored under the key does not match int and falls back to
      // defaultValue.
      return !(obj is int) ? defaultValue : (int) obj;
    }

    protected Sequence getWorkspacePropertySequenceValue(
      com.renvonix.utils.Profile properties,
      string key,
      Sequence defaultValue)
    {
      object obj = properties.getValue(key);
      return !(obj is Sequence) ? defaultValue : (Sequence) obj;
    }

    protected internal string getWorkspacePropertyStringValue(
      com.renvonix.utils.Profile properties,
      string key,
      string defaultValue)
    {
      object obj = properties.getValue(key);
      return !(obj is string) ? defaultValue : (string) obj;
    }
  }
}
