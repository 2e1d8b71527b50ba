/*
 * Provides the list of choices for a material property in a designer or property grid. It reads
 * every MATERIAL element's _Name attribute from the shared material XML, adds "(piece)", and sorts
 * the whole list. Because GetStandardValuesExclusive returns false, the user may also type a name
 * that is not in the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace MiraRa
{
    public class MaterialStringConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return (true);
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var doc = StaticReference.Materials;
            var Matis = new List<String>();
            Matis.Add("(piece)");
            foreach (XmlElement q in doc.SelectNodes("//MATERIAL"))
            {
                Matis.Add(q.GetAttribute("_Name"));
            }
            // "(piece)" is added before sorting, so it is sorted with the material names rather
            // than kept first.
            Matis.Sort();

            return (new System.ComponentModel.TypeConverter.StandardValuesCollection(Matis));
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return (false);
        }
    }
}
