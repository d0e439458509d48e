// Stands in for the PasswordSharp plug-in's CryptUtils.Crypt: the MD5-based "$1$" crypt (md5crypt),
// written from the scheme's public description on System.Security.Cryptography.MD5.
// Crypt(password, "$1$salt$") returns "$1$salt$" followed by 22 characters of the crypt alphabet.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace PasswordSharp
{
	public static class CryptUtils
	{
		const string Magic = "$1$";
		const string Alphabet = "./0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

		public static string Crypt(string password, string salt)
		{
			// The salt is what follows "$1$", up to the next '$', at most 8 characters.
			if (salt.StartsWith(Magic, StringComparison.Ordinal)) salt = salt.Substring(Magic.Length);
			int end = salt.IndexOf('$');
			if (end >= 0) salt = salt.Substring(0, end);
			if (salt.Length > 8) salt = salt.Substring(0, 8);

			byte[] pw = Encoding.UTF8.GetBytes(password);
			byte[] s = Encoding.UTF8.GetBytes(salt);
			byte[] alt = Md5(pw, s, pw);

			List<byte> ctx = new List<byte>();
			ctx.AddRange(pw); ctx.AddRange(Encoding.ASCII.GetBytes(Magic)); ctx.AddRange(s);
			for (int left = pw.Length; left > 0; left -= 16) ctx.AddRange(new ArraySegment<byte>(alt, 0, Math.Min(left, 16)));
			for (int i = pw.Length; i != 0; i >>= 1) ctx.Add((i & 1) != 0 ? (byte)0 : pw[0]);
			byte[] final = MD5.HashData(ctx.ToArray());

			// 1000 rounds, each mixing the previous digest with password and salt in a set order.
			for (int i = 0; i < 1000; i++)
			{
				final = Md5((i & 1) != 0 ? pw : final, i % 3 != 0 ? s : null, i % 7 != 0 ? pw : null, (i & 1) != 0 ? final : pw);
			}

			StringBuilder sb = new StringBuilder(Magic).Append(salt).Append('$');
			To64(sb, (final[0] << 16) | (final[6] << 8) | final[12], 4);
			To64(sb, (final[1] << 16) | (final[7] << 8) | final[13], 4);
			To64(sb, (final[2] << 16) | (final[8] << 8) | final[14], 4);
			To64(sb, (final[3] << 16) | (final[9] << 8) | final[15], 4);
			To64(sb, (final[4] << 16) | (final[10] << 8) | final[5], 4);
			To64(sb, final[11], 2);
			return sb.ToString();
		}

		static byte[] Md5(params byte[][] parts)
		{
			List<byte> data = new List<byte>();
			foreach (byte[] part in parts) if (part != null) data.AddRange(part);
			return MD5.HashData(data.ToArray());
		}

		static void To64(StringBuilder sb, int v, int n)
		{
			for (; n > 0; n--, v >>= 6) sb.Append(Alphabet[v & 0x3f]);
		}
	}
}
