/*
 * Saves an object of type T to a file with BinaryFormatter and reads it back. Reading installs
 * RestrictedBinder, which resolves each type named in the stream. It rejects any type outside T's
 * assembly, this assembly and a short list of core value and collection types, so such a file
 * fails with a SerializationException. Both methods pass any exception on to the caller.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ExcelDesigner
{
    public class SerializeController<T>
    {
        public void SerializeToFile(T forSerialObject, String strFileName)
        {
            try
            {
                BinaryFormatter binaryformat = new BinaryFormatter();
                // An existing file is deleted before a new one is created and written.
                if (File.Exists(strFileName))
                {
                    File.Delete(strFileName);
                }
                using (FileStream filestream = new FileStream(strFileName, FileMode.Create))
                {
                    binaryformat.Serialize(filestream, forSerialObject);

                    filestream.Flush();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public T DeserializeFromFile(String strFileName)
        {
            try
            {
                T obj = default(T);
                BinaryFormatter binaryformat = new BinaryFormatter();
                binaryformat.Binder = new RestrictedBinder();
                // A missing file is not an error: the result is default(T), which is null for
                // reference types.
                if (File.Exists(strFileName))
                {
                    using (FileStream filestream = new FileStream(strFileName, FileMode.Open))
                    {
                        // The cast throws InvalidCastException if the stored root object is not a
                        // T.
                        obj = (T)binaryformat.Deserialize(filestream);
                    }
                }
                else
                {
                    return default(T);
                }
                return obj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Only lets types of the application and plain data types be read back
        /// </summary>
        private sealed class RestrictedBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // A type that cannot be resolved gives null instead of throwing, so it meets the
                // same rejection as a disallowed type.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Type not allowed: " + typeName);
                }
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays and generic types pass only when every element or argument type passes;
                // for example, int?[] checks int?, then int (a primitive), then the definition
                // Nullable<>, which is listed below.
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!IsAllowed(argument))
                        {
                            return false;
                        }
                    }
                    type = type.GetGenericTypeDefinition();
                }
                Assembly assembly = type.Assembly;
                if (assembly == typeof(T).Assembly || assembly == typeof(SerializeController<T>).Assembly)
                {
                    return true;
                }
                // Outside the two application assemblies, only core-library types of these kinds
                // pass; List<string> passes through string and the System.Collections.Generic
                // namespace.
                if (assembly != typeof(object).Assembly)
                {
                    return false;
                }
                return type.IsPrimitive || type.IsEnum
                    || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid)
                    || type == typeof(Nullable<>)
                    || type.Namespace == "System.Collections"
                    || type.Namespace == "System.Collections.Generic";
            }
        }
    }
}
