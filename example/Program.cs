using System;
using Velsavex.Security;

//使い方: dotnet run --project example -- <パスワード> <キー>
byte[] encrypted = PasswordEncoder.Encrypt(args[0], args[1]);
Console.WriteLine(Convert.ToBase64String(encrypted));
Console.WriteLine(PasswordEncoder.Decrypt(encrypted, args[1]));
