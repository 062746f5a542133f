using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PointSerializer : ISerializer<Point>
    {
        public void Write(BinaryWriter writer, Point point)
        {
            SingletonHolder1954.wxy(writer, SingletonHolder2204.wzw(point));
            SingletonHolder1954.wxy(writer, SingletonHolder2214.wzy(point));
        }

        public Point Read(BinaryWriter writer)
        {
            return null;
        }
    }

    internal sealed class MethodEntry : MemberBase
    {
        public MethodEntry(string memberName) : base(memberName)
        {
            maxStack = 8;
        }

        public Attributes flags;
        public ParameterEntry[] parameters;
        public LocalEntry[] locals;
        public int maxStack;
        public long token;
        public object constant;
        public object defaultValue;
        public string name;
        public bool isEntryPoint;
        internal CodeModule owner;
        internal MethodBase method;
        public bool IsStatic
        {
            get => flags.HasFlag(Attributes.Static);
            set
            {
                if (value)
                {
                    flags |= Attributes.Static;
                }
                else
                {
                    flags &= ~Attributes.Static;
                }
            }
        }

        public bool IsFinal
        {
            get => flags.HasFlag(Attributes.Final);
            set
            {
                if (value)
                {
                    flags |= Attributes.Final;
                }
                else
                {
                    flags &= ~Attributes.Final;
                }
            }
        }

        public bool IsPublic
        {
            get => flags.HasFlag(Attributes.Public);
            set
            {
                if (value)
                {
                    flags |= Attributes.Public;
                }
                else
                {
                    flags &= ~Attributes.Public;
                }
            }
        }

        public bool HasBody
        {
            get => flags.HasFlag(Attributes.HasBody);
            set
            {
                if (value)
                {
                    flags |= Attributes.HasBody;
                }
                else
                {
                    flags &= ~Attributes.HasBody;
                }
            }
        }

        public bool IsAbstract
        {
            get => flags.HasFlag(Attributes.Abstract);
            set
            {
                if (value)
                {
                    flags |= Attributes.Abstract;
                }
                else
                {
                    flags &= ~Attributes.Abstract;
                }
            }
        }

        public bool IsPrivate
        {
            get => flags.HasFlag(Attributes.Private);
            set
            {
                if (value)
                {
                    flags |= Attributes.Private;
                }
                else
                {
                    flags &= ~Attributes.Private;
                }
            }
        }
    }

    internal sealed class ModuleLoader
    {
        private static StringDecoder unscrambler;
        private CodeModule mainModule;
        private System.Collections.Hashtable modules;
        public static string Unscramble(int key)
        {
            char[] chars = "\u008C\u0096·µ¤".ToCharArray();
            int index = chars.Length;
            while ((index = index - 1) >= 0)
            {
                chars[index] = (char)(chars[index] ^ 124 ^ key);
            }

            return new string(chars);
        }

        public static Stream NullStream => null;

        static ModuleLoader()
        {
            unscrambler = new StringDecoder(Unscramble);
        }

        public ModuleLoader()
        {
            mainModule = LoadMainModule();
            modules = new System.Collections.Hashtable();
        }

        public MethodEntry ResolveMethod(int methodToken)
        {
            return LoadModule(methodToken >> 24).mnf(methodToken & 16777215);
        }

        private CodeModule LoadModule(int moduleIndex)
        {
            if (moduleIndex == 0)
            {
                return mainModule;
            }

            CodeModule module = (CodeModule)modules[moduleIndex];
            if (module == null)
            {
                ModuleInfo info = mainModule.mng(moduleIndex);
                if (info != null)
                {
                    Stream stream = null;
                    if (info.aahf)
                    {
                        stream = new MemoryStream(info.aahe);
                    }
                    else
                    {
                        stream = abc.muh(info.aahd);
                        if (stream == null)
                        {
                            throw new InvalidOperationException(string.Format("babel e4: no code source {0} stream", info.aahd));
                        }
                    }

                    if (info.aahg)
                    {
                        string password = abc.muf(info.aahd);
                        if (password == null || password.Length == 0)
                        {
                            throw new InvalidOperationException(string.Format("babel e4: no code {0} password", info.aahd));
                        }

                        try
                        {
                            stream = Decrypt(info, stream, password);
                        }
                        catch (System.Security.Cryptography.CryptographicException)
                        {
                            throw new InvalidOperationException(string.Format("babel e4: invalid code {0} password", info.aahd));
                        }
                    }
                    else
                    {
                        stream = abq.myc(stream);
                    }

                    module = new CodeModule(info.aahd, stream);
                    modules[moduleIndex] = module;
                }
            }

            return module;
        }

        private Stream Decrypt(ModuleInfo info, Stream source, string password)
        {
            password = password.PadRight(24, '.');
            byte[] passwordBytes = System.Text.Encoding.UTF8.GetBytes(password);
            byte[] hash = System.Security.Cryptography.SHA1.Create().ComputeHash(passwordBytes);
            System.Security.Cryptography.SymmetricAlgorithm algorithm = abq.myd(info.aahi);
            byte[] key = new byte[algorithm.KeySize / 8];
            int length = hash.Length;
            if (length > key.Length)
            {
                length = key.Length;
            }

            Array.Copy(hash, key, length);
            byte[] iv = new byte[algorithm.BlockSize / 8];
            Array.Copy(hash, 8, iv, 0, 8);
            MemoryStream output = new MemoryStream();
            using (System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(source, algorithm.CreateDecryptor(key, iv), System.Security.Cryptography.CryptoStreamMode.Read))
            {
                abq.mye(cryptoStream, output);
            }

            return output;
        }

        private static CodeModule LoadMainModule()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream stream = NullStream;
            string resourceName = unscrambler(136);
            if (!string.IsNullOrEmpty(resourceName))
            {
                stream = assembly.GetManifestResourceStream(resourceName);
            }

            if (stream != null)
            {
                stream = StackCheckEmitter.ApplyFilter(stream);
            }

            if (stream == null)
            {
                return null;
            }

            return new CodeModule(resourceName, stream);
        }

        private sealed class StackCheckEmitter
        {
            internal delegate Stream StreamFilter(Stream stream);
            public static Stream ApplyFilter(Stream stream)
            {
                System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(Guid.NewGuid().ToString(), typeof(Stream), new Type[] { typeof(Stream) }, typeof(StackCheckEmitter).Module);
                EmitStackCheck(dynamicMethod.GetILGenerator());
                return ((StreamFilter)dynamicMethod.CreateDelegate(typeof(StreamFilter))).Invoke(stream);
            }

            private static void EmitStackCheck(System.Reflection.Emit.ILGenerator il)
            {
                const BindingFlags instanceFlags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
                Type stackTraceType = Type.GetType("System.Diagnostics.StackTrace");
                ConstructorInfo constructor = stackTraceType.GetConstructor(instanceFlags, null, new Type[0], null);
                MethodInfo getFrame = stackTraceType.GetMethod("GetFrame", instanceFlags, null, new Type[] { typeof(int) }, null);
                MethodInfo getMethod = Type.GetType("System.Diagnostics.StackFrame").GetMethod("GetMethod", instanceFlags, null, new Type[0], null);
                MethodInfo getDeclaringType = typeof(MemberInfo).GetMethod("get_DeclaringType", instanceFlags, null, new Type[0], null);
                MethodInfo getFullName = typeof(Type).GetMethod("get_FullName", instanceFlags, null, new Type[0], null);
                MethodInfo indexOf = typeof(string).GetMethod("IndexOf", instanceFlags, null, new Type[] { typeof(string), typeof(StringComparison) }, null);
                MethodInfo getFrameCount = stackTraceType.GetMethod("get_FrameCount", instanceFlags, null, new Type[0], null);
                MethodInfo filter = null;
                MethodInfo[] candidates = typeof(aaq).GetMethods(BindingFlags.NonPublic | BindingFlags.Static);
                for (int index = 0; index < candidates.Length; index++)
                {
                    MethodInfo candidate = candidates[index];
                    ParameterInfo[] parameters = candidate.GetParameters();
                    if (parameters != null && candidate.IsStatic && parameters.Length == 1)
                    {
                        if (parameters[0].ParameterType.Name == "Stream")
                        {
                            filter = candidate;
                            break;
                        }
                    }
                }

                if (Equals(filter, null))
                {
                    aaq.msl(null);
                }

                il.DeclareLocal(stackTraceType);
                il.DeclareLocal(typeof(int));
                il.DeclareLocal(typeof(Type));
                il.DeclareLocal(typeof(string));
                System.Reflection.Emit.Label loopCheck = il.DefineLabel();
                System.Reflection.Emit.Label notFound = il.DefineLabel();
                System.Reflection.Emit.Label found = il.DefineLabel();
                System.Reflection.Emit.Label next = il.DefineLabel();
                System.Reflection.Emit.Label loopBody = il.DefineLabel();
                il.Emit(System.Reflection.Emit.OpCodes.Newobj, constructor);
                il.Emit(System.Reflection.Emit.OpCodes.Stloc_0);
                il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_0);
                il.Emit(System.Reflection.Emit.OpCodes.Stloc_1);
                il.Emit(System.Reflection.Emit.OpCodes.Br_S, loopCheck);
                il.MarkLabel(loopBody);
                il.Emit(System.Reflection.Emit.OpCodes.Ldloc_0);
                il.Emit(System.Reflection.Emit.OpCodes.Ldloc_1);
                il.Emit(System.Reflection.Emit.OpCodes.Callvirt, getFrame);
                il.Emit(System.Reflection.Emit.OpCodes.Callvirt, getMethod);
                il.Emit(System.Reflection.Emit.OpCodes.Callvirt, getDeclaringType);
                il.Emit(System.Reflection.Emit.OpCodes.Stloc_2);
                il.Emit(System.Reflection.Emit.OpCodes.Ldloc_2);
                il.Emit(System.Reflection.Emit.OpCodes.Brfalse_S, notFound);
                il.Emit(System.Reflection.Emit.OpCodes.Ldloc_2);
                il.Emit(System.Reflection.Emit.OpCodes.Callvirt, getFullName);
                il.Emit(System.Reflection.Emit.OpCodes.Stloc_3);
                il.Emit(System.Reflection.Emit.OpCodes.Ldloc_3);
                il.Emit(System.Reflection.Emit.OpCodes.Ldstr, "AssemblyServer");
                il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_5);
                il.Emit(System.Reflection.Emit.OpCodes.Callvirt, indexOf);
                il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_M1);
                il.Emit(System.Reflection.Emit.OpCodes.Bne_Un_S, found);
                il.Emit(System.Reflection.Emit.OpCodes.Ldloc_3);
                il.Emit(System.Reflection.Emit.OpCodes.Ldstr, "sae.");
                il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_5);
                il.Emit(System.Reflection.Emit.OpCodes.Callvirt, indexOf);
                il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_M1);
                il.Emit(System.Reflection.Emit.OpCodes.Bne_Un_S, found);
                il.Emit(System.Reflection.Emit.OpCodes.Ldloc_3);
                il.Emit(System.Reflection.Emit.OpCodes.Ldstr, "babelvm");
                il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_5);
                il.Emit(System.Reflection.Emit.OpCodes.Callvirt, indexOf);
                il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_M1);
                il.Emit(System.Reflection.Emit.OpCodes.Bne_Un_S, found);
                il.Emit(System.Reflection.Emit.OpCodes.Ldloc_3);
                il.Emit(System.Reflection.Emit.OpCodes.Ldstr, "smoketest");
                il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_5);
                il.Emit(System.Reflection.Emit.OpCodes.Callvirt, indexOf);
                il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_M1);
                il.Emit(System.Reflection.Emit.OpCodes.Beq_S, next);
                il.MarkLabel(found);
                il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
                il.Emit(System.Reflection.Emit.OpCodes.Ret);
                il.MarkLabel(next);
                il.Emit(System.Reflection.Emit.OpCodes.Ldloc_1);
                il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_1);
                il.Emit(System.Reflection.Emit.OpCodes.Add);
                il.Emit(System.Reflection.Emit.OpCodes.Stloc_1);
                il.MarkLabel(loopCheck);
                il.Emit(System.Reflection.Emit.OpCodes.Ldloc_1);
                il.Emit(System.Reflection.Emit.OpCodes.Ldloc_0);
                il.Emit(System.Reflection.Emit.OpCodes.Callvirt, getFrameCount);
                il.Emit(System.Reflection.Emit.OpCodes.Blt_S, loopBody);
                il.MarkLabel(notFound);
                il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
                il.Emit(System.Reflection.Emit.OpCodes.Call, filter);
                il.Emit(System.Reflection.Emit.OpCodes.Ret);
            }
        }

        private delegate string StringDecoder(int key);
    }
}
