/*
 * Compresses and restores a byte stream with adaptive Huffman coding. The tree starts with all 256
 * symbols as unseen zero-weight leaves and is updated after every symbol, so Compress and
 * Decompress stay in step by calling Update on the same sequence. Nodes are grouped in blocks held
 * in Hashtable fields, and parents and children are computed from a node's offset in its block.
 * All tree and bit-buffer state lives in the instance, so calls on one instance must not overlap.
 */
namespace gaf.genCore.util.compression
{
	using System;
	using System.Collections;
	using System.IO;

	public class HuffmanCompression
	{
		/// <summary>
		/// cRead and cSend count the bits already taken from toRead or placed in toSend; both wrap
		/// at 8.
		/// </summary>
		private int cRead;
		private int cSend;

		/// <summary>
		/// alpha maps a leaf number to its symbol and rep maps a symbol back to its leaf. first and
		/// last are a block's highest and lowest node numbers, nextBlock and prevBlock link the
		/// blocks, and stack buffers code bits.
		/// </summary>
		private Hashtable alpha, block, first, last, nextBlock, parent, parity, prevBlock, rep, rtChild, stack, weight;
		/// <summary>
		/// M counts the zero-weight leaves; while M &gt; 0 it equals 2^E + R with 0 &lt;= R &lt;
		/// 2^E, for example 256 = 2^8 + 0. Z is 511, the root's node number.
		/// </summary>
		private int E, M, R, Z;
		/// <summary>
		/// Head of the free list of unused block numbers, which is linked through nextBlock and
		/// ends at 0.
		/// </summary>
		private int availBlock;
		private const int n = 256;

		private int toRead;
		private int toSend;

		private bool created = false;
		public static bool debug = false;

		/// <summary>
		/// Reads Length and Position, so the input stream must be seekable. Each byte is encoded
		/// with the tree as it stood before that byte.
		/// </summary>
		public void Compress(Stream argIn, Stream argOut)
		{
			Initialize();
			// The number of input bytes goes ahead of the code, 8 bytes lowest first, so Decompress
			// knows where the symbols end.
			long count = argIn.Length - argIn.Position;
			for (int i = 0; i < 8; i++)
				argOut.WriteByte((byte)(count >> (8 * i)));
			while (argIn.Position < argIn.Length)
			{
				// Byte 0 becomes symbol 1, so symbols run from 1 to 256 like the leaf numbers.
				int c = argIn.ReadByte() + 1;
				EncodeAndTransmit(argOut, c);
				Update(c);
			}
			FlushTransmit(argOut);
		}

		/// <summary>
		/// Pads the last partial byte with zero bits. With 3 bits pending, 5 zeros are sent; with
		/// none pending, nothing is written.
		/// </summary>
		private void FlushTransmit(Stream argOut)
		{
			while (cSend != 0)
				Transmit(argOut, 0);
		}

		/// <summary>
		/// Expects the layout Compress writes: an 8-byte count, then bits read most significant
		/// first.
		/// </summary>
		public void Decompress(Stream argIn, Stream argOut)
		{
			Initialize();
			// Decodes exactly the count written ahead of the code, so the zero padding bits of the
			// last byte are never read as symbols.
			long count = 0;
			for (int i = 0; i < 8; i++)
				count |= (long)argIn.ReadByte() << (8 * i);
			for (long s = 0; s < count; s++)
			{
				int c = ReceiveAndDecode(argIn);

				Output(argOut, c);
				Update(c);
			}
		}

		/// <summary>
		/// An unseen symbol, whose leaf number is at most M, first gets its index among the M
		/// zero-weight leaves; p then becomes M, the zero-weight leaf. Bits are stacked from the
		/// leaf upward and sent in reverse, so the root path goes first.
		/// </summary>
		private void EncodeAndTransmit(Stream argOut, int j)
		{
			int p = GetMap(rep, j);
			int count = 0;
			int stop;
			if (p <= M)
			{
				p--;
				int iter;
				// With M = 255, E = 7 and R = 127, indices 0 to 253 take 8 bits. Index 254 is sent
				// as 254 - 127 = 127 in 7 bits, and ReceiveAndDecode tells it apart because those
				// bits are not below R.
				if (p < 2 * R)
					iter = E + 1;
				else
				{
					p -= R;
					iter = E;
				}
				for (int i = 1; i <= iter; i++)
				{
					count++;
					SetMap(stack, count, p % 2);
					p /= 2;
				}
				p = M;
			}
			// While all 256 symbols are unseen, leaf n is the root, so the first byte of any input
			// costs exactly 8 index bits and no path bits.
			if (M == n)
				stop = n;
			else
				stop = Z;
			while (p != stop)
			{
				count++;
				// A block's nodes are numbered consecutively, and so are their parents. The branch
				// bit and the parent therefore come from the node's distance to the block's first
				// node plus the block's parity.
				SetMap(stack, count, (GetMap(first, GetMap(block, p)) - p + GetMap(parity, GetMap(block, p))) % 2);
				p = GetMap(parent, GetMap(block, p)) - (GetMap(first, GetMap(block, p)) - p + 1 - GetMap(parity, GetMap(block, p))) / 2;
			}
			for (int q = count;
				q >= 1; q--)
				Transmit(argOut, GetMap(stack, q));
		}

		/// <summary>
		/// Returns the child of internal node j on branch parity (0 or 1). The offset k counts down
		/// from the right child of j's block and steps into at most two preceding blocks when it
		/// runs past a block's last node.
		/// </summary>
		private int FindChild(int j, int parity)
		{
			int k = 2 * (GetMap(first, GetMap(block, j)) - j) + 1 - parity;
			int b = GetMap(rtChild, GetMap(block, j));

			int c = b - GetMap(last, GetMap(block, b));
			if (k <= c)
				return b - k;
			else
			{
				k = k - c - 1;
				b = GetMap(first, GetMap(prevBlock, GetMap(block, b)));
				c = b - GetMap(last, GetMap(block, b));
				if (k <= c)
					return b - k;
				else
					return GetMap(first, GetMap(prevBlock, GetMap(block, b))) - k + c + 1;
			}
		}

		private int GetMap(Hashtable map, int k)
		{
			return ((int)(map[k]));
		}

		/// <summary>
		/// Resets every counter and table, so each run starts from the same tree with M = 256, E =
		/// 8 and R = 0. Block 1 holds only node n, which is both the zero-weight leaf and the root,
		/// and blocks 2 to Z form the free list.
		/// </summary>
		private void Initialize()
		{
			cSend = cRead = toRead = toSend = 0;
			M = 0;
			E = 0;
			R = -1;
			Z = 511;

			if (!created)
			{
				alpha = new Hashtable();
				rep = new Hashtable();
				block = new Hashtable();
				nextBlock = new Hashtable();
				prevBlock = new Hashtable();
				weight = new Hashtable();
				first = new Hashtable();
				last = new Hashtable();
				parity = new Hashtable();
				parent = new Hashtable();
				stack = new Hashtable();
				rtChild = new Hashtable();

				created = true;
			}

			else
			{
				alpha.Clear();
				rep.Clear();
				block.Clear();
				nextBlock.Clear();
				prevBlock.Clear();
				weight.Clear();
				first.Clear();
				last.Clear();
				parity.Clear();
				parent.Clear();
				stack.Clear();
				rtChild.Clear();
			}
			for (int i = 1; i <= n; i++)
			{
				M++;
				R++;
				if (2 * R == M)
				{
					E++;
					R = 0;
				}
				SetMap(alpha, i, i);
				SetMap(rep, i, i);
			}
			SetMap(block, n, 1);
			SetMap(nextBlock, 1, 1);
			SetMap(prevBlock, 1, 1);
			SetMap(weight, 1, 0);
			SetMap(first, 1, n);
			SetMap(last, 1, n);
			SetMap(parity, 1, 0);
			SetMap(parent, 1, 0);
			availBlock = 2;
			for (int i = availBlock; i <= Z - 1; i++)
				SetMap(nextBlock, i, i + 1);
			SetMap(nextBlock, Z, 0);
		}

		/// <summary>
		/// Swaps the symbols at leaf positions e1 and e2, keeping alpha and rep inverse.
		/// </summary>
		private void InterchangeLeaves(int e1, int e2)
		{
			SetMap(rep, GetMap(alpha, e1), e2);
			SetMap(rep, GetMap(alpha, e2), e1);
			int temp = GetMap(alpha, e1);
			SetMap(alpha, e1, GetMap(alpha, e2));
			SetMap(alpha, e2, temp);
		}

		private void Output(Stream argOut, int j)
		{
			argOut.WriteByte((byte)(j - 1));
		}

		/// <summary>
		/// Returns the next bit, most significant first, and pulls a new byte when the counter is
		/// back at 0. This matches Transmit, which shifts each bit in from the right.
		/// </summary>
		private int Receive(Stream argIn)
		{
			if (cRead == 0)
			{
				toRead = argIn.ReadByte();
				if (debug)
					Console.WriteLine("toRead == " + toRead);
			}
			int j = (toRead >> (8 - (cRead + 1))) & 1;
			if (debug)
				Console.Write(j + " ");
			cRead = (cRead + 1) % 8;
			return j;
		}

		/// <summary>
		/// Walks from the root through internal nodes, which are numbered above n. Reaching node M
		/// means an unseen symbol, whose E or E+1 index bits are read back into a leaf number from
		/// 1 to M.
		/// </summary>
		private int ReceiveAndDecode(Stream argIn)
		{
			int node;
			if (M == n)
				node = n;
			else
				node = Z;
			while (node > n)
				node = FindChild(node, Receive(argIn));
			if (node == M)
			{
				node = 0;
				for (int i = 1; i <= E; i++)
					node = 2 * node + Receive(argIn);
				if (node < R)
					node = 2 * node + Receive(argIn);
				else
					node += R;
				node++;
			}
			return GetMap(alpha, node);
		}


		private void SetMap(Hashtable map, int k, int v)
		{
			map[k] = v;
		}

		private void Transmit(Stream argOut, int j)
		{
			if (debug)
				Console.Write(j + " ");
			toSend = (toSend << 1) | j;
			cSend++;
			if (cSend == 8)
			{
				if (debug)
					Console.Write("toSend == " + toSend);
				argOut.WriteByte((byte)toSend);
				cSend = toSend = 0;
			}
		}

		/// <summary>
		/// Each call gets a fresh UpdateFunction for its scratch variables; the tables it changes
		/// belong to the enclosing instance.
		/// </summary>
		private void Update(int k)
		{
			new UpdateFunction(this, k).Update();
		}

		private class UpdateFunction
		{
			private void InitBlock(HuffmanCompression enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			public HuffmanCompression Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}

			}
			private HuffmanCompression enclosingInstance;
			private int k;
			private int q, leafToIncrement;
			private int bq, b;
			private int oldParent, oldParity;
			private int nbq, par, bpar;
			private bool slide;

			public UpdateFunction(HuffmanCompression argEnclosingInstance, int argK)
			{
				InitBlock(argEnclosingInstance);
				k = argK;
			}

			/// <summary>
			/// For an unseen symbol, its leaf is swapped into slot M, and M, E and R shrink, for
			/// example from 256, 8, 0 to 255, 7, 127. While unseen leaves remain, a new internal
			/// node M+n with weight 0 gets leaf M+1 and zero-weight leaf M as children. For a seen
			/// symbol, its leaf is swapped with its block's first node.
			/// </summary>
			private void FindNode()
			{
				q = enclosingInstance.GetMap(enclosingInstance.rep, k);
				leafToIncrement = 0;
				if (q <= enclosingInstance.M)
				{
					enclosingInstance.InterchangeLeaves(q, enclosingInstance.M);
					if (enclosingInstance.R == 0)
					{
						enclosingInstance.R = enclosingInstance.M / 2;
						if (enclosingInstance.R > 0)
							enclosingInstance.E--;
					}
					enclosingInstance.M--;
					enclosingInstance.R--;
					q = enclosingInstance.M + 1;
					bq = enclosingInstance.GetMap(enclosingInstance.block, q);
					if (enclosingInstance.M > 0)
					{
						enclosingInstance.SetMap(enclosingInstance.block, enclosingInstance.M, bq);
						enclosingInstance.SetMap(enclosingInstance.last, bq, enclosingInstance.M);
						oldParent = enclosingInstance.GetMap(enclosingInstance.parent, bq);
						enclosingInstance.SetMap(enclosingInstance.parent, bq, enclosingInstance.M + (HuffmanCompression.n));
						enclosingInstance.SetMap(enclosingInstance.parity, bq, 1);
						b = enclosingInstance.availBlock;
						enclosingInstance.availBlock = enclosingInstance.GetMap(enclosingInstance.nextBlock, enclosingInstance.availBlock);
						enclosingInstance.SetMap(enclosingInstance.prevBlock, b, bq);
						enclosingInstance.SetMap(enclosingInstance.nextBlock, b, enclosingInstance.GetMap(enclosingInstance.nextBlock, bq));
						enclosingInstance.SetMap(enclosingInstance.prevBlock, enclosingInstance.GetMap(enclosingInstance.nextBlock, bq), b);
						enclosingInstance.SetMap(enclosingInstance.nextBlock, bq, b);
						enclosingInstance.SetMap(enclosingInstance.parent, b, oldParent);
						enclosingInstance.SetMap(enclosingInstance.parity, b, 0);
						enclosingInstance.SetMap(enclosingInstance.rtChild, b, q);
						enclosingInstance.SetMap(enclosingInstance.block, enclosingInstance.M + (HuffmanCompression.n), b);
						enclosingInstance.SetMap(enclosingInstance.weight, b, 0);
						enclosingInstance.SetMap(enclosingInstance.first, b, enclosingInstance.M + (HuffmanCompression.n));
						enclosingInstance.SetMap(enclosingInstance.last, b, enclosingInstance.M + (HuffmanCompression.n));
						leafToIncrement = q;
						q = enclosingInstance.M + (HuffmanCompression.n);
					}
				}
				else
				{
					enclosingInstance.InterchangeLeaves(q, enclosingInstance.GetMap(enclosingInstance.first, enclosingInstance.GetMap(enclosingInstance.block, q)));
					q = enclosingInstance.GetMap(enclosingInstance.first, enclosingInstance.GetMap(enclosingInstance.block, q));
					// When that node is the sibling of the zero-weight leaf, climbing starts at
					// their parent, and Update increments the leaf last.
					if (q == enclosingInstance.M + 1 && enclosingInstance.M > 0)
					{
						leafToIncrement = q;
						q = enclosingInstance.GetMap(enclosingInstance.parent, enclosingInstance.GetMap(enclosingInstance.block, q));
					}
				}
			}

			/// <summary>
			/// Adds one to q's weight. q first slides past the next block when q is a leaf and that
			/// block holds internal nodes of equal weight, or when q is internal and that block
			/// holds leaves one heavier. q then joins the next block if it is of the same kind and
			/// one heavier, keeps its block if it was the only member, or otherwise takes a new
			/// block from the free list.
			/// </summary>
			private void SlideAndIncrement()
			{
				bq = enclosingInstance.GetMap(enclosingInstance.block, q);
				nbq = enclosingInstance.GetMap(enclosingInstance.nextBlock, bq);
				oldParent = par = enclosingInstance.GetMap(enclosingInstance.parent, bq);
				oldParity = enclosingInstance.GetMap(enclosingInstance.parity, bq);
				if ((q <= HuffmanCompression.n && enclosingInstance.GetMap(enclosingInstance.first, nbq) > HuffmanCompression.n && enclosingInstance.GetMap(enclosingInstance.weight, nbq) == enclosingInstance.GetMap(enclosingInstance.weight, bq)) || (q > HuffmanCompression.n && enclosingInstance.GetMap(enclosingInstance.first, nbq) <= HuffmanCompression.n && enclosingInstance.GetMap(enclosingInstance.weight, nbq) == enclosingInstance.GetMap(enclosingInstance.weight, bq) + 1))
				{
					slide = true;
					oldParent = enclosingInstance.GetMap(enclosingInstance.parent, nbq);
					oldParity = enclosingInstance.GetMap(enclosingInstance.parity, nbq);
					if (par > 0)
					{
						bpar = enclosingInstance.GetMap(enclosingInstance.block, par);
						if (enclosingInstance.GetMap(enclosingInstance.rtChild, bpar) == q)
							enclosingInstance.SetMap(enclosingInstance.rtChild, bpar, enclosingInstance.GetMap(enclosingInstance.last, nbq));
						else if (enclosingInstance.GetMap(enclosingInstance.rtChild, bpar) == enclosingInstance.GetMap(enclosingInstance.first, nbq))
							enclosingInstance.SetMap(enclosingInstance.rtChild, bpar, q);
						else
							enclosingInstance.SetMap(enclosingInstance.rtChild, bpar, enclosingInstance.GetMap(enclosingInstance.rtChild, bpar) + 1);
						if (par != enclosingInstance.Z && enclosingInstance.GetMap(enclosingInstance.block, par + 1) != bpar)
							if (enclosingInstance.GetMap(enclosingInstance.rtChild, enclosingInstance.GetMap(enclosingInstance.block, par + 1)) == enclosingInstance.GetMap(enclosingInstance.first, nbq))
								enclosingInstance.SetMap(enclosingInstance.rtChild, enclosingInstance.GetMap(enclosingInstance.block, par + 1), q);
							else if (enclosingInstance.GetMap(enclosingInstance.block, enclosingInstance.GetMap(enclosingInstance.rtChild, enclosingInstance.GetMap(enclosingInstance.block, par + 1))) == nbq)
								enclosingInstance.SetMap(enclosingInstance.rtChild, enclosingInstance.GetMap(enclosingInstance.block, par + 1), enclosingInstance.GetMap(enclosingInstance.rtChild, enclosingInstance.GetMap(enclosingInstance.block, par + 1)) + 1);
					}
					enclosingInstance.SetMap(enclosingInstance.parent, nbq, enclosingInstance.GetMap(enclosingInstance.parent, nbq) - 1 + enclosingInstance.GetMap(enclosingInstance.parity, nbq));
					enclosingInstance.SetMap(enclosingInstance.parity, nbq, 1 - enclosingInstance.GetMap(enclosingInstance.parity, nbq));
					nbq = enclosingInstance.GetMap(enclosingInstance.nextBlock, nbq);
				}
				else
					slide = false;
				if (((q <= HuffmanCompression.n && enclosingInstance.GetMap(enclosingInstance.first, nbq) <= HuffmanCompression.n) || (q > HuffmanCompression.n && enclosingInstance.GetMap(enclosingInstance.first, nbq) > HuffmanCompression.n)) && enclosingInstance.GetMap(enclosingInstance.weight, nbq) == enclosingInstance.GetMap(enclosingInstance.weight, bq) + 1)
				{
					enclosingInstance.SetMap(enclosingInstance.block, q, nbq);
					enclosingInstance.SetMap(enclosingInstance.last, nbq, q);
					if (enclosingInstance.GetMap(enclosingInstance.last, bq) == q)
					{
						enclosingInstance.SetMap(enclosingInstance.nextBlock, enclosingInstance.GetMap(enclosingInstance.prevBlock, bq), enclosingInstance.GetMap(enclosingInstance.nextBlock, bq));
						enclosingInstance.SetMap(enclosingInstance.prevBlock, enclosingInstance.GetMap(enclosingInstance.nextBlock, bq), enclosingInstance.GetMap(enclosingInstance.prevBlock, bq));
						enclosingInstance.SetMap(enclosingInstance.nextBlock, bq, enclosingInstance.availBlock);
						enclosingInstance.availBlock = bq;
					}
					else
					{
						if (q > HuffmanCompression.n)
							enclosingInstance.SetMap(enclosingInstance.rtChild, bq, enclosingInstance.FindChild(q - 1, 1));
						if (enclosingInstance.GetMap(enclosingInstance.parity, bq) == 0)
							enclosingInstance.SetMap(enclosingInstance.parent, bq, enclosingInstance.GetMap(enclosingInstance.parent, bq) - 1);
						enclosingInstance.SetMap(enclosingInstance.parity, bq, 1 - enclosingInstance.GetMap(enclosingInstance.parity, bq));
						enclosingInstance.SetMap(enclosingInstance.first, bq, q - 1);
					}
				}
				else if (enclosingInstance.GetMap(enclosingInstance.last, bq) == q)
				{
					if (slide)
					{
						enclosingInstance.SetMap(enclosingInstance.prevBlock, enclosingInstance.GetMap(enclosingInstance.nextBlock, bq), enclosingInstance.GetMap(enclosingInstance.prevBlock, bq));
						enclosingInstance.SetMap(enclosingInstance.nextBlock, enclosingInstance.GetMap(enclosingInstance.prevBlock, bq), enclosingInstance.GetMap(enclosingInstance.nextBlock, bq));
						enclosingInstance.SetMap(enclosingInstance.prevBlock, bq, enclosingInstance.GetMap(enclosingInstance.prevBlock, nbq));
						enclosingInstance.SetMap(enclosingInstance.nextBlock, bq, nbq);
						enclosingInstance.SetMap(enclosingInstance.prevBlock, nbq, bq);
						enclosingInstance.SetMap(enclosingInstance.nextBlock, enclosingInstance.GetMap(enclosingInstance.prevBlock, bq), bq);
						enclosingInstance.SetMap(enclosingInstance.parent, bq, oldParent);
						enclosingInstance.SetMap(enclosingInstance.parity, bq, oldParity);
					}
					enclosingInstance.SetMap(enclosingInstance.weight, bq, enclosingInstance.GetMap(enclosingInstance.weight, bq) + 1);
				}
				else
				{
					b = enclosingInstance.availBlock;
					enclosingInstance.availBlock = enclosingInstance.GetMap(enclosingInstance.nextBlock, enclosingInstance.availBlock);
					enclosingInstance.SetMap(enclosingInstance.block, q, b);
					enclosingInstance.SetMap(enclosingInstance.first, b, q);
					enclosingInstance.SetMap(enclosingInstance.last, b, q);
					if (q > HuffmanCompression.n)
					{
						enclosingInstance.SetMap(enclosingInstance.rtChild, b, enclosingInstance.GetMap(enclosingInstance.rtChild, bq));
						enclosingInstance.SetMap(enclosingInstance.rtChild, bq, enclosingInstance.FindChild(q - 1, 1));
						if (enclosingInstance.GetMap(enclosingInstance.rtChild, b) == q - 1)
							enclosingInstance.SetMap(enclosingInstance.parent, bq, q);
						else if (enclosingInstance.GetMap(enclosingInstance.parity, bq) == 0)
							enclosingInstance.SetMap(enclosingInstance.parent, bq, enclosingInstance.GetMap(enclosingInstance.parent, bq) - 1);
					}
					else if (enclosingInstance.GetMap(enclosingInstance.parity, bq) == 0)
						enclosingInstance.SetMap(enclosingInstance.parent, bq, enclosingInstance.GetMap(enclosingInstance.parent, bq) - 1);
					enclosingInstance.SetMap(enclosingInstance.first, bq, q - 1);
					enclosingInstance.SetMap(enclosingInstance.parity, bq, 1 - enclosingInstance.GetMap(enclosingInstance.parity, bq));
					enclosingInstance.SetMap(enclosingInstance.prevBlock, b, enclosingInstance.GetMap(enclosingInstance.prevBlock, nbq));
					enclosingInstance.SetMap(enclosingInstance.nextBlock, b, nbq);
					enclosingInstance.SetMap(enclosingInstance.prevBlock, nbq, b);
					enclosingInstance.SetMap(enclosingInstance.nextBlock, enclosingInstance.GetMap(enclosingInstance.prevBlock, b), b);
					enclosingInstance.SetMap(enclosingInstance.weight, b, enclosingInstance.GetMap(enclosingInstance.weight, bq) + 1);
					enclosingInstance.SetMap(enclosingInstance.parent, b, oldParent);
					enclosingInstance.SetMap(enclosingInstance.parity, b, oldParity);
				}
				// A leaf continues with oldParent, which after a slide comes from the block it
				// passed; an internal node continues with par, read before sliding.
				if (q <= HuffmanCompression.n)
					q = oldParent;
				else
					q = par;
			}

			/// <summary>
			/// Climbs until q is 0, the parent value above the root, and then applies the deferred
			/// increment of leafToIncrement, if there is one.
			/// </summary>
			public void Update()
			{
				FindNode();
				while (q > 0)
					SlideAndIncrement();
				if (leafToIncrement != 0)
				{
					q = leafToIncrement;
					SlideAndIncrement();
				}
			}
		}
	}
}
