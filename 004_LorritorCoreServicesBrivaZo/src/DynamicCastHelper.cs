using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;

namespace Lorritor.CoreServices.BrivaZo
{
    public class DynamicCastHelper
    {
        private static Dictionary<string, IDynamicCast> casheDictionary = new Dictionary<string, IDynamicCast>();
        private static ModuleBuilder moduleBuilder = null;
        private static AssemblyBuilder assemblyBuilder = null;

        /// <summary>Cast a array of bytes into the properties of the object</summary>
        public static object CastIntoProperties(object obj, byte[] data)
        {
            return CastIntoProperties(obj, data, CastOptions.None);
        }

        /// <summary>Cast a array of bytes into the properties of the object</summary>
        public static object CastIntoProperties(object obj, byte[] data, CastOptions options)
        {
            IDynamicCast caster = GenerateDynamicCasterAndCash(obj, true);

            // Bytes are consumed in member order from the start of data. Bytes left over after the
            // last member are ignored, and data that is too short makes BinaryReader throw
            // EndOfStreamException.
            MemoryStream ms = new MemoryStream(data);
            BinaryReader reader = new BinaryReader(ms);
            // The returned object is the one to keep. For structs the obj passed in stays
            // unchanged because it was copied into the caster.
            object retObject = caster.Cast(obj, reader, options);
            reader.Close();
            ms.Close();

            return retObject;
        }

        /// <summary>Cast a array of bytes into the fields of the object</summary>
        public static object CastIntoFields(object obj, byte[] data)
        {
            return CastIntoFields(obj, data, CastOptions.None);
        }

        /// <summary>Cast a array of bytes into the fields of the object</summary>
        public static object CastIntoFields(object obj, byte[] data, CastOptions options)
        {
            IDynamicCast caster = GenerateDynamicCasterAndCash(obj, false);

            MemoryStream ms = new MemoryStream(data);
            BinaryReader reader = new BinaryReader(ms);
            object retObject = caster.Cast(obj, reader, options);
            reader.Close();
            ms.Close();

            return retObject;
        }

        /* **********************************************************************************************************************
     * Here are the "Static" functions this uses the GenerateDynamicCaster function to create you dynamic caster object
     * then stores is into the Cashe since dynamic objects can not be freed until the Application terminates.
     ********************************************************************************************************************** */
        #region Static Functions


        /// <summary>Generate a dynamic class that can convert a byte array into the object</summary>
        /// <param name="obj">The object</param>
        /// <param name="properties">Determines if the processing should look at properties or fields of the object</param>
        internal static IDynamicCast GenerateDynamicCasterAndCash(object obj, bool properties)
        {
            // The key combines the type's full name with the mode, so a type used both as
            // properties and as fields gets two separate casters. Each key is generated only once,
            // and later calls reuse the cached caster.
            string objID = GetFullname(obj, properties);
            if (casheDictionary.ContainsKey(objID) == false)
                casheDictionary[objID] = GenerateDynamicCaster(obj, properties);
            return casheDictionary[objID];
        }

        private static string GetFullname(object obj, bool properties)
        {
            // This same string is also used as the name of the generated type, so it must stay
            // unique for each type and mode within the dynamic module.
            string objID = string.Format("DynamicCastHelper.{0}_DynamicCaster_{1}", obj.GetType().FullName, properties ? "prop" : "fields");
            return objID;
        }

        /// <summary>Saves the dynamic assembly</summary>
        /// <remarks>This is only for debugging</remarks>
        internal static void SaveDynamicAssembly()
        {
            // This does nothing until at least one caster has been generated.
            if (assemblyBuilder != null)
                assemblyBuilder.Save("DynamicCaster.DynamicModule.dll");
        }

        /// <summary>Generate a dynamic class that can convert a byte array into the object</summary>
        /// <param name="obj">The object</param>
        /// <param name="properties">Determines if the processing should look at properties or fields of the object</param>
        internal static IDynamicCast GenerateDynamicCaster(object obj, bool properties)
        {
            /* ***********************************************************************************
             * First we need to generate a new type that is derived from IDynamicCastBaseClass
             * ***********************************************************************************/
            if (moduleBuilder == null) // We only need to do this once!
            {
                // RunAndSave is what lets SaveDynamicAssembly write the module to disk. One
                // assembly and one module are shared by every generated caster.
                assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("DynamicCastHelper.DynamicCaster"), AssemblyBuilderAccess.RunAndSave);
                moduleBuilder = assemblyBuilder.DefineDynamicModule("DynamicCaster.DynamicModule.dll", "DynamicCaster.DynamicModule.dll");
            }

            /* ***********************************************************************************
             * We get each of the class type into variables for easier reading below.
             * ***********************************************************************************/

            // The base class we are deriving from
            Type baseType = typeof(IDynamicCastBaseClass);

            // The type of the object we are building the caster for
            Type objType = obj.GetType();

            // Try to create a unique class name for this object
            string newClassName = GetFullname(obj, properties);

            // We are going to derive from IDynamicCastBaseClass so we don't need to add any attributes here
            // but the IDynamicCast interface should be added as well so you can call via a cast rather than using reflection.
            TypeAttributes newTypeAttr = TypeAttributes.Public | TypeAttributes.BeforeFieldInit;
            // Implementing IDynamicCast lets the caster be called through the interface instead of
            // through reflection.
            Type[] newInterfaces = { typeof(IDynamicCast) };

            // Finally build the new Type using the TypeBuilder object
            TypeBuilder typeBuilder = moduleBuilder.DefineType(newClassName, newTypeAttr, baseType, newInterfaces);

            /* ***********************************************************************************
             * The next step is to generate a constructor, this will be default constructor 
             * but we also need to "link" the base classes constructor as will as the new constructor
             * ***********************************************************************************/
            ConstructorBuilder constructorBuilder = typeBuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.HasThis, Type.EmptyTypes);
            ILGenerator constructorIL = constructorBuilder.GetILGenerator();
            constructorIL.Emit(OpCodes.Ldarg_0);
            // The generated constructor must chain to a base constructor before it returns. It
            // falls back to object's constructor when the base class has no parameterless
            // constructor.
            if (baseType.GetConstructor(Type.EmptyTypes) != null) // If there is a parameter less constructor in the base class we need to "link" to it so that the base class is fully Constructed as well.
                constructorIL.Emit(OpCodes.Call, baseType.GetConstructor(Type.EmptyTypes));
            else
                constructorIL.Emit(OpCodes.Call, typeof(object).GetConstructor(Type.EmptyTypes));
            constructorIL.Emit(OpCodes.Ret);

            /* ***********************************************************************************
             * Then we need to generate methods that will do the work for us.
             * ***********************************************************************************/

            // The first generated method will be the "_Cast" function that works on the typed object.
            MethodBuilder innerCastMethod;
            {
                innerCastMethod = typeBuilder.DefineMethod("_Cast", MethodAttributes.Public, CallingConventions.HasThis, objType, new Type[] { objType, typeof(BinaryReader), typeof(CastOptions) });
                ILGenerator methodIL = innerCastMethod.GetILGenerator();

                // method "_Cast(obj,reader,options)"
                if (properties) _GeneratePropertiesCast(methodIL, objType); else _GenerateFieldsCast(methodIL, objType);

                // _Cast returns its own argument. For a value type this is the filled copy, not
                // the caller's original, so callers must use the returned object.
                methodIL.Emit(OpCodes.Ldarg_1);
                methodIL.Emit(OpCodes.Ret);
            }

            // Now we need to generate the interface function "Cast" which is virtual.
            {
                MethodBuilder method = typeBuilder.DefineMethod("Cast", MethodAttributes.Public | MethodAttributes.Virtual, CallingConventions.HasThis, typeof(object), new Type[] { typeof(object), typeof(BinaryReader), typeof(CastOptions) });
                ILGenerator methodIL = method.GetILGenerator();

                // This this method should have logic like the following:  ((objClass*)obj_ptr)->cast(reader);
                // first we cast the void * to the object.
                methodIL.Emit(OpCodes.Ldarg_0);
                methodIL.Emit(OpCodes.Ldarg_1);
                // Cast receives the record as object, so a value type has to be unboxed into a
                // copy before _Cast can be called. A reference type only needs a type check.
                if (objType.IsValueType) // Because we can receive an object by a interface
                    methodIL.Emit(OpCodes.Unbox_Any, objType); // then via the interface we then need to treat it as a underlying object type.
                else
                    methodIL.Emit(OpCodes.Castclass, objType);

                methodIL.Emit(OpCodes.Ldarg_2);
                methodIL.Emit(OpCodes.Ldarg_3);
                methodIL.EmitCall(OpCodes.Call, innerCastMethod, null); // Now we call the "_Cast" method we built above

                // This is basically a Ret here but we need to "Box" the value type to place it into an object as return value.
                if (objType.IsValueType)
                    methodIL.Emit(OpCodes.Box, objType); // Now we can bind the value type to an object.

                // since the return value is repackaged into the return object we don't push Ldarg_1 and Ret here like above.
                methodIL.Emit(OpCodes.Ret);
            }

            /* ***********************************************************************************
             * Ok, we are almost there, all we need to do now is to instantiate an object from this type.
             * in order to use the functions presumably via interface above.
             * ***********************************************************************************/

            // Create the new type
            System.Type newType = typeBuilder.CreateType();

            // Now we need to get a ConstructorInfo to allow us to create an object in the re-routine below.
            ConstructorInfo newConstructorInfo = newType.GetConstructors()[0];

            // Now "newObject" is actually a derived class from "IDynamicCastBaseClass".
            // It does not define the "Cast" member since it was defined in our construct, but its safe to 
            // transform the object into IDynamicCast.
            object newObject = newConstructorInfo.Invoke(new object[] { });
            // This checks, in debug builds only, that the generated type really implements
            // IDynamicCast before the cast below.
            Debug.Assert(newObject.GetType().GetInterface(typeof(IDynamicCast).Name) != null);

            return (IDynamicCast)newObject;
        }

        /* **********************************************************************************************************************
         * Here are the helper functions to generate the actual logic in the "dynamic methods"
         ********************************************************************************************************************** */
        #region Static

        /// <summary>_GeneratePropertiesCast generates logic to convert a a set of bytes into the properties of the class using a BinaryReader</summary>
        private static void _GeneratePropertiesCast(ILGenerator methodIL, Type objType)
        {
            PropertyInfo[] newProperties = objType.GetProperties();
            Type readerType = typeof(BinaryReader);
            Type dynamicClassType = typeof(IDynamicCastBaseClass);
            // Members are read in the order reflection returns them, so the declaration order of
            // the record type defines the byte layout.
            foreach (PropertyInfo info in newProperties)
            {
                MethodInfo readMethodInfo = null;
                int readSize = 0;

                // Any reference-typed member is filled recursively by its own caster, working in
                // place on the existing instance. The caster is chosen from that instance's
                // runtime type, so the member must already be created before the cast.
                if (info.PropertyType.IsClass) // This is a nested class recursively call the functions.
                {
                    // This looks up the protected static wrapper on the base class. The generated
                    // type derives from IDynamicCastBaseClass, so it may call the wrapper even
                    // though DynamicCastHelper.GenerateDynamicCasterAndCash is internal.
                    MethodInfo generateDynamicCasterAndCashInfo = typeof(IDynamicCastBaseClass).GetMethod("GenerateDynamicCasterAndCash", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static); // Get the GenerateDynamicCasterAndCash function
                    LoadArg(methodIL, objType, 1); // We Ldarga_S for structs or Ldarg_S for classes
                    // The getter is called twice on purpose. The first result picks the caster,
                    // and the second one is passed to Cast as the target object.
                    methodIL.EmitCall(OpCodes.Callvirt, info.GetGetMethod(), null); // call the "Get" function for the field, on the top of the stack we now have our object that we want to "Cast"
                    // Passing true keeps nested objects in properties mode, so they are filled
                    // from their properties too.
                    methodIL.Emit(OpCodes.Ldc_I4_1); // True for Properties
                    methodIL.EmitCall(OpCodes.Call, generateDynamicCasterAndCashInfo, null); // Here on the top of the stack we have the IDynamicCast interface pointer.

                    MethodInfo castInfo = typeof(IDynamicCast).GetMethod("Cast");
                    LoadArg(methodIL, objType, 1); // We Ldarga_S for structs or Ldarg_S for classes
                    methodIL.EmitCall(OpCodes.Callvirt, info.GetGetMethod(), null); // call the "Get" function for the field, on the top of the stack we now have our object that we want to "Cast"
                    methodIL.Emit(OpCodes.Ldarg_2); // push the reader object
                    methodIL.Emit(OpCodes.Ldarg_3); // push the flags
                    // The nested cast reads from the same reader, so the nested member's bytes are
                    // consumed at this point in the member order.
                    methodIL.EmitCall(OpCodes.Callvirt, castInfo, null); // Call IDynamicCast.Cast() 
                    // Now on the top of the stack we have the new object, we then just disregard this and
                    // pop it off the top of the stack .. since the cast takes place directly on the object.
                    methodIL.Emit(OpCodes.Pop); // remove generated value from the stack since we don't need to re-assign it
                }
                else
                {
                    #region Find Method
                    if (info.PropertyType == typeof(bool))
                        readMethodInfo = readerType.GetMethod("ReadBoolean");
                    else if (info.PropertyType == typeof(byte))
                        readMethodInfo = readerType.GetMethod("ReadByte");
                    else if (info.PropertyType == typeof(byte[]))
                    {
                        readMethodInfo = readerType.GetMethod("ReadBytes");
                        object[] attributeArray = info.GetCustomAttributes(typeof(DynamicCastHelperSizeAttribute), false);
                        // A byte[] or char[] member needs exactly one size attribute, because its
                        // length cannot be known from the data. This is checked when the caster is
                        // generated, not when data is read.
                        if (attributeArray.Length != 1) throw new Exception("You must add the attribute DynamicCastHelperSizeAttribute to properties of type byte[]");
                        DynamicCastHelperSizeAttribute dcsa = (DynamicCastHelperSizeAttribute)attributeArray[0];
                        readSize = dcsa.size;
                    }
                    else if (info.PropertyType == typeof(char))
                        readMethodInfo = readerType.GetMethod("ReadChar");
                    else if (info.PropertyType == typeof(char[]))
                    {
                        readMethodInfo = readerType.GetMethod("ReadChars");
                        object[] attributeArray = info.GetCustomAttributes(typeof(DynamicCastHelperSizeAttribute), false);
                        if (attributeArray.Length != 1) throw new Exception("You must add the attribute DynamicCastHelperSizeAttribute to properties of type char[]");
                        DynamicCastHelperSizeAttribute dcsa = (DynamicCastHelperSizeAttribute)attributeArray[0];
                        readSize = dcsa.size;
                    }
                    else if (info.PropertyType == typeof(decimal))
                        readMethodInfo = readerType.GetMethod("ReadDecimal");
                    else if (info.PropertyType == typeof(double))
                        readMethodInfo = readerType.GetMethod("ReadDouble");
                    else if (info.PropertyType == typeof(sbyte))
                        readMethodInfo = readerType.GetMethod("ReadSByte");
                    else if (info.PropertyType == typeof(float))
                        readMethodInfo = readerType.GetMethod("ReadSingle");
                    else if (info.PropertyType == typeof(Int16))
                        readMethodInfo = readerType.GetMethod("ReadInt16");
                    else if (info.PropertyType == typeof(Int32))
                        readMethodInfo = readerType.GetMethod("ReadInt32");
                    else if (info.PropertyType == typeof(Int64))
                        readMethodInfo = readerType.GetMethod("ReadInt64");
                    #endregion
                    // Members whose type is not in the list above are skipped and consume no
                    // bytes, so the layout of the record must not contain them.
                    if (readMethodInfo != null && info.GetSetMethod() != null)
                    {
                        LoadArg(methodIL, objType, 1); // We Ldarga_S for structs or Ldarg_S for classes
                        methodIL.Emit(OpCodes.Ldarg_2); // We put Ldarg_2 on the stack for the argument to "readMethodInfo" below.

                        // This is only used for byte[] and char[], however it is ok to push the value that will never be used for the other methods used below
                        if (readSize != 0) methodIL.Emit(OpCodes.Ldc_I4, readSize); // Add read size as second parameter of BinaryReader.ReadBytes() or in the case of char[] BinaryReader.ReadChars()
                        
                        methodIL.EmitCall(OpCodes.Callvirt, readMethodInfo, null); // Then we call that function of the BinaryReader
                        // For Int16 and Int32 the value is stored first as read. The block below
                        // then reads it back, passes it through ReverseInt16 or ReverseInt32 and
                        // stores it again, so the swap always works on the stored value.
                        methodIL.EmitCall(OpCodes.Call, info.GetSetMethod(), null); // Then we store it via the property's "Set" function

                        if (info.PropertyType == typeof(Int16))
                        {
                            // Reverse the Int16 value
                            MethodInfo reverseInfo = dynamicClassType.GetMethod("ReverseInt16", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                            // Stack order for the swap: the target (address for structs), then
                            // this, options and the current value. The instance call consumes
                            // this, options and the value, and the setter then consumes the target
                            // and the result.
                            LoadArg(methodIL, objType, 1); // We Ldarga_S for structs or Ldarg_S for classes
                            methodIL.Emit(OpCodes.Ldarg_0);      // class pointer
                            methodIL.Emit(OpCodes.Ldarg_3);      // p1: options
                            LoadArg(methodIL, objType, 1); // We Ldarga_S for structs or Ldarg_S for classes
                            methodIL.EmitCall(OpCodes.Callvirt, info.GetGetMethod(), null);
                            methodIL.EmitCall(OpCodes.Callvirt, reverseInfo, null);
                            // Int64 values and all other types are never byte-swapped. Only the
                            // 16- and 32-bit integers go through the reverse helpers.
                            methodIL.EmitCall(OpCodes.Call, info.GetSetMethod(), null); // Then we store it via the property's "Set" function
                        }
                        else if (info.PropertyType == typeof(Int32))
                        {
                            // Reverse the int value
                            MethodInfo reverseInfo = dynamicClassType.GetMethod("ReverseInt32", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                            LoadArg(methodIL, objType, 1); // We Ldarga_S for structs or Ldarg_S for classes
                            methodIL.Emit(OpCodes.Ldarg_0);      // class pointer
                            methodIL.Emit(OpCodes.Ldarg_3);      // p1: options
                            LoadArg(methodIL, objType, 1); // We Ldarga_S for structs or Ldarg_S for classes
                            methodIL.EmitCall(OpCodes.Callvirt, info.GetGetMethod(), null);
                            methodIL.EmitCall(OpCodes.Callvirt, reverseInfo, null);
                            methodIL.EmitCall(OpCodes.Call, info.GetSetMethod(), null); // Then we store it via the property's "Set" function
                        }
                    }
                }
            }
        }

        private static void LoadArg(ILGenerator methodIL, Type objType, byte index)
        {
            // Instance calls and Stfld on a struct need a managed pointer to the argument, so
            // value types load its address. Loading the value would change only a temporary copy.
            if (objType.IsValueType)
                methodIL.Emit(OpCodes.Ldarga_S, index);
            else
                methodIL.Emit(OpCodes.Ldarg_S, index);
        }

        /// <summary>_GenerateFieldsCast generates logic to convert a a set of bytes into the fields of the class using a BinaryReader</summary>
        private static void _GenerateFieldsCast(ILGenerator methodIL, Type objType)
        {
            FieldInfo[] newFields = objType.GetFields(BindingFlags.Public | BindingFlags.Instance);
            Type readerType = typeof(BinaryReader);
            Type dynamicClassType = typeof(IDynamicCastBaseClass);
            // Only public instance fields returned by GetFields are read, and they are read in the
            // order they are returned.
            foreach (FieldInfo info in newFields)
            {
                MethodInfo readMethodInfo = null;
                int readSize = 0;
                if (info.FieldType.IsClass) // This is a nested class recursively call the functions.
                {
                    MethodInfo generateDynamicCasterAndCashInfo = typeof(IDynamicCastBaseClass).GetMethod("GenerateDynamicCasterAndCash", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static); // Get the GenerateDynamicCasterAndCash function
                    LoadArg(methodIL, objType, 1); // We Ldarga_S for structs or Ldarg_S for classes
                    // This field is read twice: once to choose the caster and once as the target
                    // passed to Cast.
                    methodIL.Emit(OpCodes.Ldfld, info);
                    // Passing false keeps nested objects in fields mode, so they are filled from
                    // their fields too.
                    methodIL.Emit(OpCodes.Ldc_I4_0); // False for Fields
                    methodIL.EmitCall(OpCodes.Call, generateDynamicCasterAndCashInfo, null); // Here on the top of the stack we have the IDynamicCast interface pointer.

                    MethodInfo castInfo = typeof(IDynamicCast).GetMethod("Cast");
                    LoadArg(methodIL, objType, 1); // We Ldarga_S for structs or Ldarg_S for classes
                    methodIL.Emit(OpCodes.Ldfld, info);
                    methodIL.Emit(OpCodes.Ldarg_2); // push the reader object
                    methodIL.Emit(OpCodes.Ldarg_3); // push the flags
                    methodIL.EmitCall(OpCodes.Callvirt, castInfo, null); // Call IDynamicCast.Cast() 
                    // Now on the top of the stack we have the new object, we then just disregard this and
                    // pop it off the top of the stack .. since the cast takes place directly on the object.
                    methodIL.Emit(OpCodes.Pop); // remove generated value from the stack since we don't need to re-assign it
                }
                else
                {
                    #region Find Method
                    if (info.FieldType == typeof(bool))
                        readMethodInfo = readerType.GetMethod("ReadBoolean");
                    else if (info.FieldType == typeof(byte))
                        readMethodInfo = readerType.GetMethod("ReadByte");
                    else if (info.FieldType == typeof(byte[]))
                    {
                        readMethodInfo = readerType.GetMethod("ReadBytes");
                        object[] attributeArray = info.GetCustomAttributes(typeof(DynamicCastHelperSizeAttribute), false);
                        if (attributeArray.Length != 1) throw new Exception("You must add the attribute DynamicCastHelperSizeAttribute to properties of type byte[]");
                        DynamicCastHelperSizeAttribute dcsa = (DynamicCastHelperSizeAttribute)attributeArray[0];
                        readSize = dcsa.size;
                    }
                    else if (info.FieldType == typeof(char))
                        readMethodInfo = readerType.GetMethod("ReadChar");
                    else if (info.FieldType == typeof(char[]))
                    {
                        readMethodInfo = readerType.GetMethod("ReadChars");
                        object[] attributeArray = info.GetCustomAttributes(typeof(DynamicCastHelperSizeAttribute), false);
                        if (attributeArray.Length != 1) throw new Exception("You must add the attribute DynamicCastHelperSizeAttribute to properties of type char[]");
                        DynamicCastHelperSizeAttribute dcsa = (DynamicCastHelperSizeAttribute)attributeArray[0];
                        readSize = dcsa.size;
                    }
                    else if (info.FieldType == typeof(decimal))
                        readMethodInfo = readerType.GetMethod("ReadDecimal");
                    else if (info.FieldType == typeof(double))
                        readMethodInfo = readerType.GetMethod("ReadDouble");
                    else if (info.FieldType == typeof(sbyte))
                        readMethodInfo = readerType.GetMethod("ReadSByte");
                    else if (info.FieldType == typeof(float))
                        readMethodInfo = readerType.GetMethod("ReadSingle");
                    else if (info.FieldType == typeof(Int16))
                        readMethodInfo = readerType.GetMethod("ReadInt16");
                    else if (info.FieldType == typeof(Int32))
                        readMethodInfo = readerType.GetMethod("ReadInt32");
                    else if (info.FieldType == typeof(Int64))
                        readMethodInfo = readerType.GetMethod("ReadInt64");
                    #endregion
                    if (readMethodInfo != null)
                    {
                        LoadArg(methodIL, objType, 1); // We Ldarga_S for structs or Ldarg_S for classes
                        methodIL.Emit(OpCodes.Ldarg_2); // We put Ldarg_2 on the stack for the argument to "readMethodInfo" below.
                        if (readSize != 0) methodIL.Emit(OpCodes.Ldc_I4, readSize); // Add read size as second parameter of BinaryReader.ReadBytes() or in the case of char[] BinaryReader.ReadChars()
                        methodIL.EmitCall(OpCodes.Callvirt, readMethodInfo, null); // Then we call that function of the BinaryReader
                        methodIL.Emit(OpCodes.Stfld, info); // Then we store it in the field
                        if (info.FieldType == typeof(Int16))
                        {
                            // Reverse the Int16 value
                            MethodInfo reverseInfo = dynamicClassType.GetMethod("ReverseInt16", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                            // Same swap sequence as for properties, but it uses Ldfld and Stfld on
                            // the field instead of calling the getter and setter.
                            LoadArg(methodIL, objType, 1); // We Ldarga_S for structs or Ldarg_S for classes
                            methodIL.Emit(OpCodes.Ldarg_0);      // class pointer
                            methodIL.Emit(OpCodes.Ldarg_3);      // p1: options
                            LoadArg(methodIL, objType, 1); // We Ldarga_S for structs or Ldarg_S for classes
                            methodIL.Emit(OpCodes.Ldfld, info);
                            methodIL.EmitCall(OpCodes.Callvirt, reverseInfo, null);
                            methodIL.Emit(OpCodes.Stfld, info); // Then we store it in the field
                        }
                        else if (info.FieldType == typeof(Int32))
                        {
                            // Reverse the Int32 value
                            MethodInfo reverseInfo = dynamicClassType.GetMethod("ReverseInt32", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                            LoadArg(methodIL, objType, 1); // We Ldarga_S for structs or Ldarg_S for classes
                            methodIL.Emit(OpCodes.Ldarg_0);      // class pointer
                            methodIL.Emit(OpCodes.Ldarg_3);      // p1: options
                            LoadArg(methodIL, objType, 1); // We Ldarga_S for structs or Ldarg_S for classes
                            methodIL.Emit(OpCodes.Ldfld, info);
                            methodIL.EmitCall(OpCodes.Callvirt, reverseInfo, null);
                            methodIL.Emit(OpCodes.Stfld, info); // Then we store it in the field
                        }
                    }
                }
            }
        }
        #endregion

        #endregion
    }

    /* **********************************************************************************************************************
     * These instill largely helper functions, they are inherited by a dynamically generated class.
     ********************************************************************************************************************** */
    #region Base Classes

    /// <summary>The base class for dynamic casters.</summary>
    public class IDynamicCastBaseClass
    {
        /// <summary>internal function to reverse the next 32 bits if indicated</summary>
        protected Int32 ReverseInt32(CastOptions options, Int32 v)
        {
            // The value comes back unchanged unless the ReverseDWord bit is set in options. Other
            // flags in options do not affect this method.
            if ((options & CastOptions.ReverseDWord) != CastOptions.ReverseDWord) return (v);
            // Reverse the DWord (4 bytes) logically
            Byte[] newValue = BitConverter.GetBytes(v);
            // Example of the byte swap: 0x11223344 becomes 0x44332211. The swap is done on the
            // BitConverter bytes, so the result does not depend on the machine's byte order.
            return BitConverter.ToInt32(new byte[4] { newValue[3], newValue[2], newValue[1], newValue[0] }, 0);
        }

        /// <summary>internal function to reverse the next 16 bits if indicated</summary>
        protected Int16 ReverseInt16(CastOptions options, Int16 v)
        {
            // The value comes back unchanged unless the ReverseWord bit is set. For example,
            // 0x1122 becomes 0x2211 when the bit is set.
            if ((options & CastOptions.ReverseWord) != CastOptions.ReverseWord) return (v);
            // Reverse the Word (2 bytes) logically
            Byte[] newValue = BitConverter.GetBytes(v);
            return BitConverter.ToInt16(new byte[2] { newValue[1], newValue[0] }, 0);
        }

        /// <summary>Generate a dynamic class that can convert a byte array into the object</summary>
        /// <param name="obj">The object</param>
        /// <param name="properties">Determines if the processing should look at properties or fields of the object</param>
        protected static IDynamicCast GenerateDynamicCasterAndCash(object obj, bool properties)
        {
            return DynamicCastHelper.GenerateDynamicCasterAndCash(obj, properties);
        }
    }


    /// <summary>Interface for dynamic casting of data</summary>
    public interface IDynamicCast
    {
        /// <summary>Cast a array of bytes into the properties/fields of the object</summary>
        /// <param name="dynamicObject">The object to cast underlying to.</param>
        /// <param name="reader">The binary reader stream.</param>
        /// <param name="options">Options.</param>
        /// <returns>Return dynamicObject upon success and otherwise null.</returns>
        object Cast(object dynamicObject, BinaryReader reader, CastOptions options);
    }
    #endregion

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DynamicCastHelperSizeAttribute : Attribute
    {
        /// <summary>
        /// This is set only through the constructor. It gives the number of elements that ReadBytes
        /// or ReadChars reads for the member.
        /// </summary>
        internal int size;
        public DynamicCastHelperSizeAttribute(int size)
        {
            this.size = size;
        }
    }
}
