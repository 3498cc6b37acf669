// Stand-in for the Welririx framework: conversions, local strings, monikers and the signed-in user.
namespace Welririx.Core.Business
{
    using System;

    /// <summary>
    /// The values that stand for "not set".
    /// </summary>
    public static class NullDefault
    {
        public const string StringDefault = "";
        public const int IntDefault = int.MinValue;
        public static readonly DateTime DateTimeDefault = DateTime.MinValue;
    }
}

namespace Welririx.Core
{
    using System;
    using System.Configuration;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using Welririx.Core.Business;

    /// <summary>
    /// Conversions that give the null defaults instead of failing.
    /// </summary>
    public static class Converter
    {
        /// <summary>
        /// Numbers, numeric strings and enums give their int; null or anything else gives IntDefault.
        /// </summary>
        public static int CastToInt(object p_Value)
        {
            int value;
            if (p_Value is Enum || p_Value is IConvertible && !(p_Value is string))
            {
                try
                {
                    return Convert.ToInt32(p_Value, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return NullDefault.IntDefault;
                }
            }
            return int.TryParse(Convert.ToString(p_Value, CultureInfo.InvariantCulture), NumberStyles.Integer,
                CultureInfo.InvariantCulture, out value) ? value : NullDefault.IntDefault;
        }

        public static string CastToString(object p_Value)
        {
            return p_Value == null ? NullDefault.StringDefault : Convert.ToString(p_Value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// "true", "on", "yes" and "1" in any case are true.
        /// </summary>
        public static bool StringToBoolean(string p_Value)
        {
            string value = CastToString(p_Value).Trim().ToLowerInvariant();
            return value == "true" || value == "on" || value == "yes" || value == "1";
        }
    }

    /// <summary>
    /// Texts looked up by id in the resources of an assembly.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// The caller's text for the id, or the id itself when there is none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string LoadLocalString(string p_Id)
        {
            return Find(Assembly.GetCallingAssembly(), p_Id) ?? p_Id;
        }

        /// <summary>
        /// The caller's text for the id formatted with the arguments, or the id itself when there is none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string LoadLocalString(string p_Id, params object[] p_Args)
        {
            string text = Find(Assembly.GetCallingAssembly(), p_Id);
            return text == null ? p_Id : string.Format(CultureInfo.CurrentCulture, text, p_Args);
        }

        /// <summary>
        /// The text for the id from the owner's assembly; fails when there is none.
        /// </summary>
        public static Result LoadLocalString(ref string p_Value, object p_Owner, string p_Id)
        {
            Result result = Result.Success;

            string text = Find(p_Owner.GetType().Assembly, p_Id);
            if (text != null)
            {
                p_Value = text;
            }
            else
            {
                result += new Result(p_Owner, 1, ResultSeverity.Error, "No local string " + p_Id);
            }
            return result;
        }

        private static string Find(Assembly p_Assembly, string p_Id)
        {
            foreach (string name in p_Assembly.GetManifestResourceNames().Where(n => n.EndsWith(".resources")))
            {
                string text = new ResourceManager(name.Substring(0, name.Length - ".resources".Length), p_Assembly)
                    .GetString(p_Id, CultureInfo.CurrentUICulture);
                if (text != null)
                {
                    return text;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Component names of the form "Welririx.&lt;family&gt;.&lt;component&gt;".
    /// </summary>
    public static class Moniker
    {
        public static string GetFamilyName(string p_Moniker)
        {
            string moniker = Converter.CastToString(p_Moniker);
            int first = moniker.IndexOf('.');
            int last = moniker.LastIndexOf('.');
            return first < last ? moniker.Substring(first + 1, last - first - 1) : NullDefault.StringDefault;
        }

        public static string GetCompName(string p_Moniker)
        {
            string moniker = Converter.CastToString(p_Moniker);
            return moniker.Substring(moniker.LastIndexOf('.') + 1);
        }
    }

    /// <summary>
    /// Stand-in for sign-in: the user and the access ids it holds.
    /// </summary>
    public class User
    {
        private readonly int[] m_AccessIds;

        public User(params int[] p_AccessIds)
        {
            m_AccessIds = p_AccessIds;
        }

        /// <summary>
        /// The user whose access ids the appSetting AccessIds lists, comma separated.
        /// </summary>
        public static User SignIn()
        {
            return new User(Converter.CastToString(ConfigurationManager.AppSettings["AccessIds"])
                .Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(Converter.CastToInt).ToArray());
        }

        public bool HasAccess(int p_AccessId)
        {
            return m_AccessIds.Contains(p_AccessId);
        }
    }
}
