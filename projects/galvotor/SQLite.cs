using Microsoft.Win32.SafeHandles;
using System.Linq.Expressions;
using System.Security.Cryptography;
