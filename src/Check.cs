/*
 * Keeps the check table in a static cache that is filled from an XML file on first use and written
 * back by Save. GetList calls Load, which reads the file only while the cache is null, so later
 * changes to the file are not reread. A missing, empty or unreadable file yields an empty list.
 * Save replaces the cache with a copy of the given list, then rewrites the file or deletes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
  public static class Check
  {
    private static List<CheckItem> _list;

    public static List<CheckItem> GetList()
    {
      Load();
      // Returns the cached list itself, so changes made by the caller show up in later GetList
      // calls.
      return _list;
    }

    public static void Load()
    {
      if (_list == null)
      {
        if (File.Exists(UserDefinedFolder.CheckTablePathName))
        {
          using (Stream s = File.OpenRead(UserDefinedFolder.CheckTablePathName))
          {
            if (s.Length > 0)
            {
              try
              {
                // Naming the subclasses lets the serializer read elements written for
                // MultipleCheckItem or DiseaseCheckItem back as those types.
                Type[] ExtraClassList = { typeof(CheckItem),
                                          typeof(MultipleCheckItem),
                                          typeof(DiseaseCheckItem)};
                XmlSerializer serializer 
                  = new XmlSerializer(typeof(List<CheckItem>), ExtraClassList);

                _list = (List<CheckItem>)serializer.Deserialize(s);
              }
              catch (System.Exception)
              {
                // Any parse failure gives an empty table instead of leaving the cache null.
                _list = new List<CheckItem>();
              }
            }
            else
            {
              _list = new List<CheckItem>();
            }
          }
        }
        else
        {
          _list = new List<CheckItem>();
        }
      }
    }

    public static void Save(List<CheckItem> list)
    {
      _list = new List<CheckItem>();
      _list.AddRange(list);

      // An empty table is stored as no file at all, which Load later reads back as an empty list.
      if (_list.Count == 0)
      {
        File.Delete(UserDefinedFolder.CheckTablePathName);
        return;
      }

      using (Stream s = File.Create(UserDefinedFolder.CheckTablePathName))
      {
        try
        {
          Type[] ExtraClassList = { typeof(CheckItem),
                                    typeof(MultipleCheckItem),
                                    typeof(DiseaseCheckItem)};
          XmlSerializer serializer
            = new XmlSerializer(typeof(List<CheckItem>), ExtraClassList);
          serializer.Serialize(s, _list);
        }
        catch (System.Exception ex)
        {
          Util.ShowErrorMessage("チェックテーブルを保存できませんでした。" + ex.Message);
        }
      }
    }
  }
}
