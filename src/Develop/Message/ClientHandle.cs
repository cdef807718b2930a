/*
 * Decodes server-to-client messages from a byte buffer and hands each decoded message to a
 * matching Client method. Each handler reads its fields in a fixed order through the BaseHandle
 * readers, which share the pos cursor passed by ref, so one handler's reads pick up exactly where
 * the previous read stopped. Variable-length lists are sent as an Int16 count followed by that
 * many elements, and composite records are read with Read_ helpers such as Read_ChatMessage. The
 * read order in every handler must match the sender's write order: one misread field shifts every
 * field after it. Two acknowledgement handlers also call Net.self.UnlockSend before decoding.
 */
using System;

namespace Message
{
    partial class ClientHandle:BaseHandle
    {
        #region Handle
		/// <summary>
		/// Reads the fly-effect start message in this order: owner short, ID int, ID list,
		/// standalone injure short, injure list, then five float lists (PX, PY, PZ, DX, DY). It
		/// forwards them to Client.OnplayFlyEffect. Each list has its own count, so this method
		/// does not require the coordinate lists to be the same length. Any pairing of elements by
		/// index is left to Client.
		/// </summary>
		private static void OnOnplayFlyEffect(byte[] buffer, ref int pos) {
			short ownerα;
			ownerα = BaseHandle.Read_Int16(buffer, ref pos);
			int IDα;
			IDα = BaseHandle.Read_Int32(buffer, ref pos);
			short IDArrLenα;
			// The count is an Int16, so no list here can hold more than 32767 elements. If this
			// reads 2, exactly two Int32 values follow, and the injure short comes right after
			// them.
			IDArrLenα = BaseHandle.Read_Int16(buffer, ref pos);
			// A count of zero gives an empty array, and the loop reads nothing. A negative count
			// makes the array creation throw OverflowException before any element is read.
			int[] IDArrα = new int[IDArrLenα];
			for (int i = 0; i < IDArrLenα; i++) {
				IDArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			// This single injure value sits between the ID list and the injure list.
			// OnOnChangedirection uses the same layout without this field, so the two handlers
			// cannot share decoding code.
			short injureα;
			injureα = BaseHandle.Read_Int16(buffer, ref pos);
			short injureLenα;
			injureLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] injureArrα = new int[injureLenα];
			for (int i = 0; i < injureLenα; i++) {
				injureArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short PXLenα;
			PXLenα = BaseHandle.Read_Int16(buffer, ref pos);
			// Position and direction components are read as Single, unlike the Int32 ID and injure
			// lists, so each element here uses a float-sized read.
			float[] PXArrα = new float[PXLenα];
			for (int i = 0; i < PXLenα; i++) {
				PXArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short PYLenα;
			PYLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] PYArrα = new float[PYLenα];
			for (int i = 0; i < PYLenα; i++) {
				PYArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short PZLenα;
			PZLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] PZArrα = new float[PZLenα];
			for (int i = 0; i < PZLenα; i++) {
				PZArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short DXLenα;
			DXLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] DXArrα = new float[DXLenα];
			for (int i = 0; i < DXLenα; i++) {
				DXArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short DYLenα;
			DYLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] DYArrα = new float[DYLenα];
			for (int i = 0; i < DYLenα; i++) {
				DYArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			// Arguments are passed in wire order. The count prefixes are not passed, because each
			// array's Length already carries them.
			Client.OnplayFlyEffect(ownerα, IDα, IDArrα, injureα, injureArrα, PXArrα, PYArrα, PZArrα, DXArrα, DYArrα);
		}

		/// <summary>
		/// Decodes the fly-effect refresh message using the same field layout as OnOnplayFlyEffect:
		/// owner, ID, ID list, injure scalar and list, then five float lists. It forwards them to
		/// Client.OnRefreshFlyEffect. A change to the play layout has to be repeated here for both
		/// to stay in step with the sender.
		/// </summary>
		private static void OnOnRefreshFlyEffect(byte[] buffer, ref int pos) {
			short ownerα;
			ownerα = BaseHandle.Read_Int16(buffer, ref pos);
			int IDα;
			IDα = BaseHandle.Read_Int32(buffer, ref pos);
			short IDArrLenα;
			IDArrLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] IDArrα = new int[IDArrLenα];
			for (int i = 0; i < IDArrLenα; i++) {
				IDArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			// This is the standalone injure short, read before the injure list exactly as in the
			// play message.
			short injureα;
			injureα = BaseHandle.Read_Int16(buffer, ref pos);
			short injureLenα;
			injureLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] injureArrα = new int[injureLenα];
			for (int i = 0; i < injureLenα; i++) {
				injureArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short PXLenα;
			PXLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] PXArrα = new float[PXLenα];
			for (int i = 0; i < PXLenα; i++) {
				PXArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short PYLenα;
			PYLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] PYArrα = new float[PYLenα];
			for (int i = 0; i < PYLenα; i++) {
				PYArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short PZLenα;
			PZLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] PZArrα = new float[PZLenα];
			for (int i = 0; i < PZLenα; i++) {
				PZArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short DXLenα;
			DXLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] DXArrα = new float[DXLenα];
			for (int i = 0; i < DXLenα; i++) {
				DXArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short DYLenα;
			DYLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] DYArrα = new float[DYLenα];
			for (int i = 0; i < DYLenα; i++) {
				DYArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			// The owner short and the ID int are passed unchanged next to the arrays decoded
			// above.
			Client.OnRefreshFlyEffect(ownerα, IDα, IDArrα, injureα, injureArrα, PXArrα, PYArrα, PZArrα, DXArrα, DYArrα);
		}

		/// <summary>
		/// Decodes the fly-effect explosion message. This layout is shorter than play or refresh:
		/// owner, ID, ID list and only the PX and PY float lists, with no injure fields and no Z or
		/// direction lists.
		/// </summary>
		private static void OnOnFlyEffectExplo(byte[] buffer, ref int pos) {
			short ownerα;
			ownerα = BaseHandle.Read_Int16(buffer, ref pos);
			int IDα;
			IDα = BaseHandle.Read_Int32(buffer, ref pos);
			short IDArrLenα;
			IDArrLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] IDArrα = new int[IDArrLenα];
			for (int i = 0; i < IDArrLenα; i++) {
				IDArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			// X positions follow the ID list directly, because this message has no injure data
			// between them.
			short PXLenα;
			PXLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] PXArrα = new float[PXLenα];
			for (int i = 0; i < PXLenα; i++) {
				PXArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short PYLenα;
			PYLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] PYArrα = new float[PYLenα];
			for (int i = 0; i < PYLenα; i++) {
				PYArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			// Only five values reach the Client, matching the shorter layout read above.
			Client.OnFlyEffectExplo(ownerα, IDα, IDArrα, PXArrα, PYArrα);
		}

		/// <summary>
		/// Decodes the fly-effect delete message with the same layout as OnOnFlyEffectExplo (owner,
		/// ID, ID list, PX list, PY list) and forwards it to Client.OnDeleteFlyEffect.
		/// </summary>
		private static void OnOnDeleteFlyEffect(byte[] buffer, ref int pos) {
			short ownerα;
			ownerα = BaseHandle.Read_Int16(buffer, ref pos);
			int IDα;
			IDα = BaseHandle.Read_Int32(buffer, ref pos);
			short IDArrLenα;
			IDArrLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] IDArrα = new int[IDArrLenα];
			for (int i = 0; i < IDArrLenα; i++) {
				IDArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short PXLenα;
			PXLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] PXArrα = new float[PXLenα];
			for (int i = 0; i < PXLenα; i++) {
				PXArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short PYLenα;
			PYLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] PYArrα = new float[PYLenα];
			for (int i = 0; i < PYLenα; i++) {
				PYArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			// The X and Y lists are passed even for a delete; what they are used for is up to the
			// Client method.
			Client.OnDeleteFlyEffect(ownerα, IDα, IDArrα, PXArrα, PYArrα);
		}

		/// <summary>
		/// Decodes the direction-change message. Its layout matches the play message except that
		/// the standalone injure short is missing, so the injure count is read right after the ID
		/// list. It forwards nine values to Client.OnChangedirection.
		/// </summary>
		private static void OnOnChangedirection(byte[] buffer, ref int pos) {
			short ownerα;
			ownerα = BaseHandle.Read_Int16(buffer, ref pos);
			int IDα;
			IDα = BaseHandle.Read_Int32(buffer, ref pos);
			short IDArrLenα;
			IDArrLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] IDArrα = new int[IDArrLenα];
			for (int i = 0; i < IDArrLenα; i++) {
				IDArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			// The injure count is read here with no injure scalar before it. Adding that read
			// would take the first two bytes of the count and shift every later field.
			short injureLenα;
			injureLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] injureArrα = new int[injureLenα];
			for (int i = 0; i < injureLenα; i++) {
				injureArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short PXLenα;
			PXLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] PXArrα = new float[PXLenα];
			for (int i = 0; i < PXLenα; i++) {
				PXArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short PYLenα;
			PYLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] PYArrα = new float[PYLenα];
			for (int i = 0; i < PYLenα; i++) {
				PYArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short PZLenα;
			PZLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] PZArrα = new float[PZLenα];
			for (int i = 0; i < PZLenα; i++) {
				PZArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short DXLenα;
			DXLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] DXArrα = new float[DXLenα];
			for (int i = 0; i < DXLenα; i++) {
				DXArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short DYLenα;
			DYLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] DYArrα = new float[DYLenα];
			for (int i = 0; i < DYLenα; i++) {
				DYArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			// There is no injure scalar argument; only the injure list is passed.
			Client.OnChangedirection(ownerα, IDα, IDArrα, injureArrα, PXArrα, PYArrα, PZArrα, DXArrα, DYArrα);
		}

		/// <summary>
		/// Reads one byte followed by two Int16 values and passes them to Client.OnAddBuff in that
		/// order.
		/// </summary>
		private static void OnOnAddBuff(byte[] buffer, ref int pos) {
			byte bufferα;
			bufferα = BaseHandle.Read_Byte(buffer, ref pos);
			short bufferPosα;
			bufferPosα = BaseHandle.Read_Int16(buffer, ref pos);
			short buffPlayerPlaceα;
			buffPlayerPlaceα = BaseHandle.Read_Int16(buffer, ref pos);
			Client.OnAddBuff(bufferα, bufferPosα, buffPlayerPlaceα);
		}

		/// <summary>
		/// Reads two Int16 values: the player place first, then the buff ID. Both have the same
		/// type, so swapping the reads would not fail. It would silently exchange the two values.
		/// </summary>
		private static void OnOnDeleteBuff(byte[] buffer, ref int pos) {
			short buffPlayerPlaceα;
			buffPlayerPlaceα = BaseHandle.Read_Int16(buffer, ref pos);
			short buffIDα;
			buffIDα = BaseHandle.Read_Int16(buffer, ref pos);
			Client.OnDeleteBuff(buffPlayerPlaceα, buffIDα);
		}

		/// <summary>
		/// Reads the player place short, then two floats: the multiplier first and the additive
		/// value second. Reversing the float reads would swap the values without any error.
		/// </summary>
		private static void OnMoveMentAdd(byte[] buffer, ref int pos) {
			short buffPlayerPlaceα;
			buffPlayerPlaceα = BaseHandle.Read_Int16(buffer, ref pos);
			float multiSpeedα;
			multiSpeedα = BaseHandle.Read_Single(buffer, ref pos);
			float AddSpeedα;
			AddSpeedα = BaseHandle.Read_Single(buffer, ref pos);
			Client.MoveMentAdd(buffPlayerPlaceα, multiSpeedα, AddSpeedα);
		}

		/// <summary>
		/// The payload is a single Int16 player place, forwarded to Client.BeHitDown.
		/// </summary>
		private static void OnBeHitDown(byte[] buffer, ref int pos) {
			short buffPlayerPlaceα;
			buffPlayerPlaceα = BaseHandle.Read_Int16(buffer, ref pos);
			Client.BeHitDown(buffPlayerPlaceα);
		}

		/// <summary>
		/// Same one-short payload as OnBeHitDown, but forwarded to Client.BeHitDownBreakSkill.
		/// </summary>
		private static void OnBeHitDownBreakSkill(byte[] buffer, ref int pos) {
			short buffPlayerPlaceα;
			buffPlayerPlaceα = BaseHandle.Read_Int16(buffer, ref pos);
			Client.BeHitDownBreakSkill(buffPlayerPlaceα);
		}

		/// <summary>
		/// The payload is a single Int32 forwarded to Client.OnUsedItem.
		/// </summary>
		private static void OnOnUsedItem(byte[] buffer, ref int pos) {
			int IDα;
			IDα = BaseHandle.Read_Int32(buffer, ref pos);
			Client.OnUsedItem(IDα);
		}

		/// <summary>
		/// Reads four Int32 lists (item IDs, property IDs, begin times, end times), each with its
		/// own Int16 count, and forwards them to Client.playerItemInit. The lengths are not
		/// compared with each other here.
		/// </summary>
		private static void OnplayerItemInit(byte[] buffer, ref int pos) {
			short itemIDSArrLenα;
			itemIDSArrLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] itemIDSArrα = new int[itemIDSArrLenα];
			for (int i = 0; i < itemIDSArrLenα; i++) {
				itemIDSArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short AddPropIDSArrLenα;
			AddPropIDSArrLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] AddPropIDSArrα = new int[AddPropIDSArrLenα];
			for (int i = 0; i < AddPropIDSArrLenα; i++) {
				AddPropIDSArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short beginTimeArrLenα;
			beginTimeArrLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] beginTimeArrα = new int[beginTimeArrLenα];
			for (int i = 0; i < beginTimeArrLenα; i++) {
				beginTimeArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short endTimeArrLenα;
			endTimeArrLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] endTimeArrα = new int[endTimeArrLenα];
			for (int i = 0; i < endTimeArrLenα; i++) {
				endTimeArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			Client.playerItemInit(itemIDSArrα, AddPropIDSArrα, beginTimeArrα, endTimeArrα);
		}

		/// <summary>
		/// Reads 14 lists with mixed element types and forwards them to Client.playerEquipInit. The
		/// types are: two Int32 lists, one Int16 index list, six byte skill lists, four Int16 skill
		/// lists and a float order list. Each loop must use the reader that matches its element
		/// type. For example, reading a byte list with Read_Int16 would consume twice the expected
		/// bytes.
		/// </summary>
		private static void OnplayerEquipInit(byte[] buffer, ref int pos) {
			short equipIDSLenα;
			equipIDSLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] equipIDSArrα = new int[equipIDSLenα];
			for (int i = 0; i < equipIDSLenα; i++) {
				equipIDSArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short skinIDSLenα;
			skinIDSLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] skinIDSArrα = new int[skinIDSLenα];
			for (int i = 0; i < skinIDSLenα; i++) {
				skinIDSArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short indexIDSLenα;
			indexIDSLenα = BaseHandle.Read_Int16(buffer, ref pos);
			// Equipment indexes are Int16 here, while the pet init message sends its index list as
			// Int32.
			short[] indexIDSArrα = new short[indexIDSLenα];
			for (int i = 0; i < indexIDSLenα; i++) {
				indexIDSArrα[i] = BaseHandle.Read_Int16(buffer, ref pos);
			}
			short SkillIDs1Lenα;
			SkillIDs1Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			// The skill ID lists are read one byte per element, so a count of 3 consumes only
			// three payload bytes after the Int16 count.
			byte[] SkillIDs1Arrα = new byte[SkillIDs1Lenα];
			for (int i = 0; i < SkillIDs1Lenα; i++) {
				SkillIDs1Arrα[i] = BaseHandle.Read_Byte(buffer, ref pos);
			}
			short SkillIDs2Lenα;
			SkillIDs2Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			byte[] SkillIDs2Arrα = new byte[SkillIDs2Lenα];
			for (int i = 0; i < SkillIDs2Lenα; i++) {
				SkillIDs2Arrα[i] = BaseHandle.Read_Byte(buffer, ref pos);
			}
			short SkillIDs3Lenα;
			SkillIDs3Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			byte[] SkillIDs3Arrα = new byte[SkillIDs3Lenα];
			for (int i = 0; i < SkillIDs3Lenα; i++) {
				SkillIDs3Arrα[i] = BaseHandle.Read_Byte(buffer, ref pos);
			}
			short SkillIDs4Lenα;
			SkillIDs4Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			byte[] SkillIDs4Arrα = new byte[SkillIDs4Lenα];
			for (int i = 0; i < SkillIDs4Lenα; i++) {
				SkillIDs4Arrα[i] = BaseHandle.Read_Byte(buffer, ref pos);
			}
			short SkillIDA1SZLenα;
			SkillIDA1SZLenα = BaseHandle.Read_Int16(buffer, ref pos);
			byte[] SkillIDA1SZArrα = new byte[SkillIDA1SZLenα];
			for (int i = 0; i < SkillIDA1SZLenα; i++) {
				SkillIDA1SZArrα[i] = BaseHandle.Read_Byte(buffer, ref pos);
			}
			short SkillIDA2SZLenα;
			SkillIDA2SZLenα = BaseHandle.Read_Int16(buffer, ref pos);
			byte[] SkillIDA2SZArrα = new byte[SkillIDA2SZLenα];
			for (int i = 0; i < SkillIDA2SZLenα; i++) {
				SkillIDA2SZArrα[i] = BaseHandle.Read_Byte(buffer, ref pos);
			}
			short SkillIDA1SZ88Lenα;
			SkillIDA1SZ88Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			// The four lists with 88 in their names switch to Int16 elements, unlike the byte
			// lists just before them.
			short[] SkillIDA1SZ88Arrα = new short[SkillIDA1SZ88Lenα];
			for (int i = 0; i < SkillIDA1SZ88Lenα; i++) {
				SkillIDA1SZ88Arrα[i] = BaseHandle.Read_Int16(buffer, ref pos);
			}
			short SkillIDA1S88Lenα;
			SkillIDA1S88Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			short[] SkillIDA1S88Arrα = new short[SkillIDA1S88Lenα];
			for (int i = 0; i < SkillIDA1S88Lenα; i++) {
				SkillIDA1S88Arrα[i] = BaseHandle.Read_Int16(buffer, ref pos);
			}
			short SkillIDA2SZ88Lenα;
			SkillIDA2SZ88Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			short[] SkillIDA2SZ88Arrα = new short[SkillIDA2SZ88Lenα];
			for (int i = 0; i < SkillIDA2SZ88Lenα; i++) {
				SkillIDA2SZ88Arrα[i] = BaseHandle.Read_Int16(buffer, ref pos);
			}
			short SkillIDA2S88Lenα;
			SkillIDA2S88Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			short[] SkillIDA2S88Arrα = new short[SkillIDA2S88Lenα];
			for (int i = 0; i < SkillIDA2S88Lenα; i++) {
				SkillIDA2S88Arrα[i] = BaseHandle.Read_Int16(buffer, ref pos);
			}
			short SkillOrderLenα;
			SkillOrderLenα = BaseHandle.Read_Int16(buffer, ref pos);
			// The last list is read as Single values before everything is passed to the Client.
			float[] SkillOrderArrα = new float[SkillOrderLenα];
			for (int i = 0; i < SkillOrderLenα; i++) {
				SkillOrderArrα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			Client.playerEquipInit(equipIDSArrα, skinIDSArrα, indexIDSArrα, SkillIDs1Arrα, SkillIDs2Arrα, SkillIDs3Arrα, SkillIDs4Arrα, SkillIDA1SZArrα, SkillIDA2SZArrα, SkillIDA1SZ88Arrα, SkillIDA1S88Arrα, SkillIDA2SZ88Arrα, SkillIDA2S88Arrα, SkillOrderArrα);
		}

		/// <summary>
		/// Reads 12 lists for pet data and forwards them to Client.playerPetInit. Ten lists hold
		/// Int32 elements, while petState and PetKind hold bytes. Each list has its own count.
		/// </summary>
		private static void OnplayerPetInit(byte[] buffer, ref int pos) {
			short petIDSLenα;
			petIDSLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] petIDSArrα = new int[petIDSLenα];
			for (int i = 0; i < petIDSLenα; i++) {
				petIDSArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short skinIDSLenα;
			skinIDSLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] skinIDSArrα = new int[skinIDSLenα];
			for (int i = 0; i < skinIDSLenα; i++) {
				skinIDSArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short indexIDSLenα;
			indexIDSLenα = BaseHandle.Read_Int16(buffer, ref pos);
			// Pet indexes are Int32 per element, not Int16 as in OnplayerEquipInit.
			int[] indexIDSArrα = new int[indexIDSLenα];
			for (int i = 0; i < indexIDSLenα; i++) {
				indexIDSArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short beginTimeLenα;
			beginTimeLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] beginTimeArrα = new int[beginTimeLenα];
			for (int i = 0; i < beginTimeLenα; i++) {
				beginTimeArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short endTimeLenα;
			endTimeLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] endTimeArrα = new int[endTimeLenα];
			for (int i = 0; i < endTimeLenα; i++) {
				endTimeArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short PetLvDataLenα;
			PetLvDataLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] PetLvDataArrα = new int[PetLvDataLenα];
			for (int i = 0; i < PetLvDataLenα; i++) {
				PetLvDataArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short petLoveDataLenα;
			petLoveDataLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] petLoveDataArrα = new int[petLoveDataLenα];
			for (int i = 0; i < petLoveDataLenα; i++) {
				petLoveDataArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short petStateLenα;
			petStateLenα = BaseHandle.Read_Int16(buffer, ref pos);
			// The state list is read with Read_Byte, so its elements take one byte each, unlike
			// the Int32 lists around it.
			byte[] petStateArrα = new byte[petStateLenα];
			for (int i = 0; i < petStateLenα; i++) {
				petStateArrα[i] = BaseHandle.Read_Byte(buffer, ref pos);
			}
			short fightAddRateLenα;
			fightAddRateLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] fightAddRateArrα = new int[fightAddRateLenα];
			for (int i = 0; i < fightAddRateLenα; i++) {
				fightAddRateArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short petValue1Lenα;
			petValue1Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] petValue1Arrα = new int[petValue1Lenα];
			for (int i = 0; i < petValue1Lenα; i++) {
				petValue1Arrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short petValue2Lenα;
			petValue2Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] petValue2Arrα = new int[petValue2Lenα];
			for (int i = 0; i < petValue2Lenα; i++) {
				petValue2Arrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short PetKindLenα;
			PetKindLenα = BaseHandle.Read_Int16(buffer, ref pos);
			byte[] PetKindArrα = new byte[PetKindLenα];
			for (int i = 0; i < PetKindLenα; i++) {
				PetKindArrα[i] = BaseHandle.Read_Byte(buffer, ref pos);
			}
			Client.playerPetInit(petIDSArrα, skinIDSArrα, indexIDSArrα, beginTimeArrα, endTimeArrα, PetLvDataArrα, petLoveDataArrα, petStateArrα, fightAddRateArrα, petValue1Arrα, petValue2Arrα, PetKindArrα);
		}

		/// <summary>
		/// Reads two Int32 lists (buff IDs and level data) and then one plain Int32, and forwards
		/// them to Client.playerStuffBuffInit.
		/// </summary>
		private static void OnplayerStuffBuffInit(byte[] buffer, ref int pos) {
			short buffIDSLenα;
			buffIDSLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] buffIDSArrα = new int[buffIDSLenα];
			for (int i = 0; i < buffIDSLenα; i++) {
				buffIDSArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short LvDataLenα;
			LvDataLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] LvDataArrα = new int[LvDataLenα];
			for (int i = 0; i < LvDataLenα; i++) {
				LvDataArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			// This scalar comes after both lists, so it can only be read correctly once both
			// counts and their elements have been consumed.
			int NowBuffIDα;
			NowBuffIDα = BaseHandle.Read_Int32(buffer, ref pos);
			Client.playerStuffBuffInit(buffIDSArrα, LvDataArrα, NowBuffIDα);
		}

		/// <summary>
		/// Reads ten Int32 lists in a fixed order, each with its own Int16 count, and forwards them
		/// unchanged to Client.mapBonusInit.
		/// </summary>
		private static void OnmapBonusInit(byte[] buffer, ref int pos) {
			short equipIDSLenα;
			equipIDSLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] equipIDSArrα = new int[equipIDSLenα];
			for (int i = 0; i < equipIDSLenα; i++) {
				equipIDSArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short IDLenα;
			IDLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] IDArrα = new int[IDLenα];
			for (int i = 0; i < IDLenα; i++) {
				IDArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short countLenα;
			countLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] countArrα = new int[countLenα];
			for (int i = 0; i < countLenα; i++) {
				countArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short scrollCardLenα;
			scrollCardLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] scrollCardArrα = new int[scrollCardLenα];
			for (int i = 0; i < scrollCardLenα; i++) {
				scrollCardArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short showOrderLenα;
			showOrderLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] showOrderArrα = new int[showOrderLenα];
			for (int i = 0; i < showOrderLenα; i++) {
				showOrderArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			// The five bonusData lists are read one after another with identical code, so only
			// their order tells them apart on the wire.
			short bonusData1Lenα;
			bonusData1Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] bonusData1Arrα = new int[bonusData1Lenα];
			for (int i = 0; i < bonusData1Lenα; i++) {
				bonusData1Arrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short bonusData2Lenα;
			bonusData2Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] bonusData2Arrα = new int[bonusData2Lenα];
			for (int i = 0; i < bonusData2Lenα; i++) {
				bonusData2Arrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short bonusData3Lenα;
			bonusData3Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] bonusData3Arrα = new int[bonusData3Lenα];
			for (int i = 0; i < bonusData3Lenα; i++) {
				bonusData3Arrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short bonusData4Lenα;
			bonusData4Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] bonusData4Arrα = new int[bonusData4Lenα];
			for (int i = 0; i < bonusData4Lenα; i++) {
				bonusData4Arrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short bonusData5Lenα;
			bonusData5Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] bonusData5Arrα = new int[bonusData5Lenα];
			for (int i = 0; i < bonusData5Lenα; i++) {
				bonusData5Arrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			Client.mapBonusInit(equipIDSArrα, IDArrα, countArrα, scrollCardArrα, showOrderArrα, bonusData1Arrα, bonusData2Arrα, bonusData3Arrα, bonusData4Arrα, bonusData5Arrα);
		}

		/// <summary>
		/// Reads six Int32 lists followed by one byte list and forwards them to
		/// Client.playerRuneInit.
		/// </summary>
		private static void OnplayerRuneInit(byte[] buffer, ref int pos) {
			short runeIDSLenα;
			runeIDSLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] runeIDSArrα = new int[runeIDSLenα];
			for (int i = 0; i < runeIDSLenα; i++) {
				runeIDSArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short LDLenα;
			LDLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] LDArrα = new int[LDLenα];
			for (int i = 0; i < LDLenα; i++) {
				LDArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short beginTime2Lenα;
			beginTime2Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] beginTime2Arrα = new int[beginTime2Lenα];
			for (int i = 0; i < beginTime2Lenα; i++) {
				beginTime2Arrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short purity2Lenα;
			purity2Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] purity2Arrα = new int[purity2Lenα];
			for (int i = 0; i < purity2Lenα; i++) {
				purity2Arrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short runeData1Lenα;
			runeData1Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] runeData1Arrα = new int[runeData1Lenα];
			for (int i = 0; i < runeData1Lenα; i++) {
				runeData1Arrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short runeData2Lenα;
			runeData2Lenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] runeData2Arrα = new int[runeData2Lenα];
			for (int i = 0; i < runeData2Lenα; i++) {
				runeData2Arrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			// The array variable is declared before its count is read. The decoded layout is the
			// same as for the other lists: an Int16 count, then that many bytes.
			byte[] ISUSEDarrα;
			short ISUSEDarrLenα;
			ISUSEDarrLenα = BaseHandle.Read_Int16(buffer, ref pos);
			ISUSEDarrα = new byte[ISUSEDarrLenα];
			for (int j = 0; j < ISUSEDarrLenα; j++) {
				ISUSEDarrα[j] = BaseHandle.Read_Byte(buffer, ref pos);
			}
			Client.playerRuneInit(runeIDSArrα, LDArrα, beginTime2Arrα, purity2Arrα, runeData1Arrα, runeData2Arrα, ISUSEDarrα);
		}

		/// <summary>
		/// Reads four Int32 lists and then a list of RelatedHeroID records, and forwards them to
		/// Client.playerOrnaInit. Each record is decoded by Read_RelatedHeroID from the same buffer
		/// and cursor.
		/// </summary>
		private static void OnplayerOrnaInit(byte[] buffer, ref int pos) {
			short ornaIDSLenα;
			ornaIDSLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] ornaIDSArrα = new int[ornaIDSLenα];
			for (int i = 0; i < ornaIDSLenα; i++) {
				ornaIDSArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short LDLenα;
			LDLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] LDArrα = new int[LDLenα];
			for (int i = 0; i < LDLenα; i++) {
				LDArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short UseFlagsLenα;
			UseFlagsLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] UseFlagsArrα = new int[UseFlagsLenα];
			for (int i = 0; i < UseFlagsLenα; i++) {
				UseFlagsArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short ornaDataLenα;
			ornaDataLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] ornaDataArrα = new int[ornaDataLenα];
			for (int i = 0; i < ornaDataLenα; i++) {
				ornaDataArrα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			short relatedHeroIDSLenα;
			relatedHeroIDSLenα = BaseHandle.Read_Int16(buffer, ref pos);
			RelatedHeroID[] relatedHeroIDSArrα = new RelatedHeroID[relatedHeroIDSLenα];
			for (int i = 0; i < relatedHeroIDSLenα; i++) {
				// Each record read advances the shared pos, so the next record starts right where
				// this one ended.
				relatedHeroIDSArrα[i] = Read_RelatedHeroID(buffer, ref pos);
			}
			Client.playerOrnaInit(ornaIDSArrα, LDArrα, UseFlagsArrα, ornaDataArrα, relatedHeroIDSArrα);
		}

		/// <summary>
		/// Reads an Int32 and then a string, and passes both to Client.Version.
		/// </summary>
		private static void OnVersion(byte[] buffer, ref int pos) {
			int versionα;
			versionα = BaseHandle.Read_Int32(buffer, ref pos);
			string sceneα;
			sceneα = BaseHandle.Read_String(buffer, ref pos);
			Client.Version(versionα, sceneα);
		}

		/// <summary>
		/// Reads an Int16 count and then that many ServerInfo records via Read_ServerInfo, and
		/// passes the array to Client.ServerInfos.
		/// </summary>
		private static void OnServerInfos(byte[] buffer, ref int pos) {
			short ServerInfosLenα;
			ServerInfosLenα = BaseHandle.Read_Int16(buffer, ref pos);
			ServerInfo[] ServerInfosα = new ServerInfo[ServerInfosLenα];
			for (int i = 0; i < ServerInfosLenα; i++) {
				ServerInfosα[i] = Read_ServerInfo(buffer, ref pos);
			}
			Client.ServerInfos(ServerInfosα);
		}

		/// <summary>
		/// The payload is a single string forwarded to Client.ErrorNote.
		/// </summary>
		private static void OnErrorNote(byte[] buffer, ref int pos) {
			string errα;
			errα = BaseHandle.Read_String(buffer, ref pos);
			Client.ErrorNote(errα);
		}

		/// <summary>
		/// Decodes the login acknowledgement in this order: a status byte, an Int64 user ID, four
		/// strings, nine Int32 values, then a list of Int64 flags. It forwards all sixteen values
		/// to Client.LoginAck. The nine Int32 fields are read back to back, so inserting or
		/// dropping one changes the meaning of every later field without raising an error.
		/// </summary>
		private static void OnLoginAck(byte[] buffer, ref int pos) {
			byte statusα;
			statusα = BaseHandle.Read_Byte(buffer, ref pos);
			long UserIDα;
			// The user ID is read as Int64 here, while OnChangeUserAck reads its UserID as a
			// string.
			UserIDα = BaseHandle.Read_Int64(buffer, ref pos);
			string accountα;
			accountα = BaseHandle.Read_String(buffer, ref pos);
			string SessionIDα;
			SessionIDα = BaseHandle.Read_String(buffer, ref pos);
			string sdkDataα;
			sdkDataα = BaseHandle.Read_String(buffer, ref pos);
			string sdkSessionIDα;
			sdkSessionIDα = BaseHandle.Read_String(buffer, ref pos);
			int DailyLoginDayα;
			DailyLoginDayα = BaseHandle.Read_Int32(buffer, ref pos);
			int DailyLoginAwardα;
			DailyLoginAwardα = BaseHandle.Read_Int32(buffer, ref pos);
			int DayCumulativeLoginDayα;
			DayCumulativeLoginDayα = BaseHandle.Read_Int32(buffer, ref pos);
			int DayCumulativeAwardα;
			DayCumulativeAwardα = BaseHandle.Read_Int32(buffer, ref pos);
			int awardOnLineα;
			awardOnLineα = BaseHandle.Read_Int32(buffer, ref pos);
			int getTimesα;
			getTimesα = BaseHandle.Read_Int32(buffer, ref pos);
			int timerTicksα;
			timerTicksα = BaseHandle.Read_Int32(buffer, ref pos);
			int searchResultα;
			searchResultα = BaseHandle.Read_Int32(buffer, ref pos);
			int loginExtraα;
			loginExtraα = BaseHandle.Read_Int32(buffer, ref pos);
			short accFlagLenα;
			accFlagLenα = BaseHandle.Read_Int16(buffer, ref pos);
			// The flag list uses Int64 elements, so each entry is read with Read_Int64 after the
			// Int16 count.
			long[] accFlagα = new long[accFlagLenα];
			for (int i = 0; i < accFlagLenα; i++) {
				accFlagα[i] = BaseHandle.Read_Int64(buffer, ref pos);
			}
			Client.LoginAck(statusα, UserIDα, accountα, SessionIDα, sdkDataα, sdkSessionIDα, DailyLoginDayα, DailyLoginAwardα, DayCumulativeLoginDayα, DayCumulativeAwardα, awardOnLineα, getTimesα, timerTicksα, searchResultα, loginExtraα, accFlagα);
		}

		/// <summary>
		/// Reads a float list and then an Int32 list, each with its own count, and passes them to
		/// Client.Price.
		/// </summary>
		private static void OnPrice(byte[] buffer, ref int pos) {
			short percentLenα;
			percentLenα = BaseHandle.Read_Int16(buffer, ref pos);
			float[] percentα = new float[percentLenα];
			for (int i = 0; i < percentLenα; i++) {
				percentα[i] = BaseHandle.Read_Single(buffer, ref pos);
			}
			short PriceLenα;
			PriceLenα = BaseHandle.Read_Int16(buffer, ref pos);
			int[] Priceα = new int[PriceLenα];
			for (int i = 0; i < PriceLenα; i++) {
				Priceα[i] = BaseHandle.Read_Int32(buffer, ref pos);
			}
			Client.Price(percentα, Priceα);
		}

		/// <summary>
		/// Reads a name string followed by three Int32 values (result type, minimum length, maximum
		/// length) and forwards them to Client.InitNameAck.
		/// </summary>
		private static void OnInitNameAck(byte[] buffer, ref int pos) {
			string UsernameUTF8α;
			UsernameUTF8α = BaseHandle.Read_String(buffer, ref pos);
			int ResultTypeα;
			ResultTypeα = BaseHandle.Read_Int32(buffer, ref pos);
			int MinLengthα;
			MinLengthα = BaseHandle.Read_Int32(buffer, ref pos);
			int MaxLengthα;
			MaxLengthα = BaseHandle.Read_Int32(buffer, ref pos);
			Client.InitNameAck(UsernameUTF8α, ResultTypeα, MinLengthα, MaxLengthα);
		}

		/// <summary>
		/// Reads three Int32 values in a fixed order and forwards them to Client.playerExtraInfo.
		/// </summary>
		private static void OnplayerExtraInfo(byte[] buffer, ref int pos) {
			int DiamondOverflowLimitα;
			DiamondOverflowLimitα = BaseHandle.Read_Int32(buffer, ref pos);
			int DiamondOverflowAwardα;
			DiamondOverflowAwardα = BaseHandle.Read_Int32(buffer, ref pos);
			int pryerPlateLevelα;
			pryerPlateLevelα = BaseHandle.Read_Int32(buffer, ref pos);
			Client.playerExtraInfo(DiamondOverflowLimitα, DiamondOverflowAwardα, pryerPlateLevelα);
		}

		/// <summary>
		/// Decodes the binding acknowledgement: a result byte and two strings, forwarded to
		/// Client.BindingAck. First it calls Net.self.UnlockSend with this message's ID and the
		/// byte at the current position.
		/// </summary>
		private static void OnBindingAck(byte[] buffer, ref int pos) {
			// This runs before pos moves, so buffer[pos] is the same byte read as the result just
			// below. Moving this call after Read_Byte would pass the first byte of the tip string
			// instead.
			Net.self.UnlockSend(ID_BindingAck, buffer[pos]);
			byte resultα;
			resultα = BaseHandle.Read_Byte(buffer, ref pos);
			string tipα;
			tipα = BaseHandle.Read_String(buffer, ref pos);
			string contentα;
			contentα = BaseHandle.Read_String(buffer, ref pos);
			Client.BindingAck(resultα, tipα, contentα);
		}

		/// <summary>
		/// Decodes the change-user acknowledgement: a result byte, then UserID, tip and content
		/// strings. Like OnBindingAck, it first hands the result byte to Net.self.UnlockSend.
		/// </summary>
		private static void OnChangeUserAck(byte[] buffer, ref int pos) {
			// buffer[pos] only peeks at the byte; pos is not changed, so the following Read_Byte
			// still reads the same result value.
			Net.self.UnlockSend(ID_ChangeUserAck, buffer[pos]);
			byte resultα;
			resultα = BaseHandle.Read_Byte(buffer, ref pos);
			string UserIDα;
			UserIDα = BaseHandle.Read_String(buffer, ref pos);
			string tipα;
			tipα = BaseHandle.Read_String(buffer, ref pos);
			string contentα;
			contentα = BaseHandle.Read_String(buffer, ref pos);
			Client.ChangeUserAck(resultα, UserIDα, tipα, contentα);
		}

		/// <summary>
		/// Reads three strings in a fixed order and forwards them to Client.PlatformInfo.
		/// </summary>
		private static void OnPlatformInfo(byte[] buffer, ref int pos) {
			string mainPlatformα;
			mainPlatformα = BaseHandle.Read_String(buffer, ref pos);
			string platformα;
			platformα = BaseHandle.Read_String(buffer, ref pos);
			string gameServerIDα;
			gameServerIDα = BaseHandle.Read_String(buffer, ref pos);
			Client.PlatformInfo(mainPlatformα, platformα, gameServerIDα);
		}

		/// <summary>
		/// The payload is a single Int64 forwarded to Client.ChengMi.
		/// </summary>
		private static void OnChengMi(byte[] buffer, ref int pos) {
			long chengMinumα;
			chengMinumα = BaseHandle.Read_Int64(buffer, ref pos);
			Client.ChengMi(chengMinumα);
		}

		/// <summary>
		/// This message has no payload. The buffer is never read, so pos is left unchanged.
		/// </summary>
		private static void OnUsedFacebook(byte[] buffer, ref int pos) {
			Client.UsedFacebook();
		}

		/// <summary>
		/// This message also carries no fields; it only notifies Client.BindFacebookHasData.
		/// </summary>
		private static void OnBindFacebookHasData(byte[] buffer, ref int pos) {
			Client.BindFacebookHasData();
		}

		/// <summary>
		/// Reads two strings, the nickname first and the user name second, and forwards them to
		/// Client.BindFacebookOk.
		/// </summary>
		private static void OnBindFacebookOk(byte[] buffer, ref int pos) {
			string NickNameUTF8α;
			NickNameUTF8α = BaseHandle.Read_String(buffer, ref pos);
			string UserNameUTF8α;
			UserNameUTF8α = BaseHandle.Read_String(buffer, ref pos);
			Client.BindFacebookOk(NickNameUTF8α, UserNameUTF8α);
		}

		/// <summary>
		/// The payload is a single string forwarded to Client.ShowAd.
		/// </summary>
		private static void OnShowAd(byte[] buffer, ref int pos) {
			string urlα;
			urlα = BaseHandle.Read_String(buffer, ref pos);
			Client.ShowAd(urlα);
		}

		/// <summary>
		/// Reads a slot byte and then one ChatMessage record via Read_ChatMessage, and forwards
		/// both to Client.Chat.
		/// </summary>
		private static void OnChat(byte[] buffer, ref int pos) {
			byte SlotIDα;
			SlotIDα = BaseHandle.Read_Byte(buffer, ref pos);
			ChatMessage msgα;
			msgα = Read_ChatMessage(buffer, ref pos);
			Client.Chat(SlotIDα, msgα);
		}

		/// <summary>
		/// Reads an Int16 count and then that many ChatMessage records, and passes the array to
		/// Client.ChatWorldHistory. A count of zero yields an empty array.
		/// </summary>
		private static void OnChatWorldHistory(byte[] buffer, ref int pos) {
			short MessagesLenα;
			MessagesLenα = BaseHandle.Read_Int16(buffer, ref pos);
			ChatMessage[] MessagesArrα = new ChatMessage[MessagesLenα];
			for (int i = 0; i < MessagesLenα; i++) {
				MessagesArrα[i] = Read_ChatMessage(buffer, ref pos);
			}
			Client.ChatWorldHistory(MessagesArrα);
		}

		/// <summary>
		/// Reads a single WinData record and then a counted list of WeaponData records, and
		/// forwards both to Client.ChatUserInfo.
		/// </summary>
		private static void OnChatUserInfo(byte[] buffer, ref int pos) {
			WinData userBattleDataα;
			userBattleDataα = Read_WinData(buffer, ref pos);
			short weaponsLenα;
			weaponsLenα = BaseHandle.Read_Int16(buffer, ref pos);
			WeaponData[] weaponsArrα = new WeaponData[weaponsLenα];
			for (int i = 0; i < weaponsLenα; i++) {
				weaponsArrα[i] = Read_WeaponData(buffer, ref pos);
			}
			Client.ChatUserInfo(userBattleDataα, weaponsArrα);
		}

		/// <summary>
		/// Reads an Int32, a string and a PoolBonusInfo record in that order, and forwards them to
		/// Client.sendPoolAwardRecord.
		/// </summary>
		private static void OnsendPoolAwardRecord(byte[] buffer, ref int pos) {
			int RankSlotαα;
			RankSlotαα = BaseHandle.Read_Int32(buffer, ref pos);
			string sendNameα;
			sendNameα = BaseHandle.Read_String(buffer, ref pos);
			PoolBonusInfo bonusInfoα;
			bonusInfoα = Read_PoolBonusInfo(buffer, ref pos);
			Client.sendPoolAwardRecord(RankSlotαα, sendNameα, bonusInfoα);
		}

		/// <summary>
		/// The payload is a single Int32 forwarded to Client.RequestMapIDAck.
		/// </summary>
		private static void OnRequestMapIDAck(byte[] buffer, ref int pos) {
			int mapIDα;
			mapIDα = BaseHandle.Read_Int32(buffer, ref pos);
			Client.RequestMapIDAck(mapIDα);
		}

		/// <summary>
		/// Decodes the map-entry acknowledgement. Floats and Int32 values are interleaved in the
		/// order max X, base ID, min X, boss position, two Int32 sizes and a speed float. A counted
		/// list of ObjInitInfo records follows, then one more Int32, and all of it goes to
		/// Client.EnterMapAck.
		/// </summary>
		private static void OnEnterMapAck(byte[] buffer, ref int pos) {
			float MapMaxXposα;
			MapMaxXposα = BaseHandle.Read_Single(buffer, ref pos);
			int MapBaseidα;
			// The map base ID is an Int32 between two floats. Reading fields grouped by type
			// instead of in this order would misread every one after it.
			MapBaseidα = BaseHandle.Read_Int32(buffer, ref pos);
			float MapMinXposα;
			MapMinXposα = BaseHandle.Read_Single(buffer, ref pos);
			float MapBossPosα;
			MapBossPosα = BaseHandle.Read_Single(buffer, ref pos);
			int RecvLenα;
			RecvLenα = BaseHandle.Read_Int32(buffer, ref pos);
			int DataSizeα;
			DataSizeα = BaseHandle.Read_Int32(buffer, ref pos);
			float globalSpeedα;
			globalSpeedα = BaseHandle.Read_Single(buffer, ref pos);
			short objInitInfoLenα;
			objInitInfoLenα = BaseHandle.Read_Int16(buffer, ref pos);
			// Each object record is decoded by Read_ObjInitInfo, which advances the shared pos
			// past that record.
			ObjInitInfo[] objInitInfoα = new ObjInitInfo[objInitInfoLenα];
			for (int i = 0; i < objInitInfoLenα; i++) {
				objInitInfoα[i] = Read_ObjInitInfo(buffer, ref pos);
			}
			// This Int32 comes after the whole record list, so it is read only once every
			// ObjInitInfo has been consumed.
			int RecievePointIDα;
			RecievePointIDα = BaseHandle.Read_Int32(buffer, ref pos);
			Client.EnterMapAck(MapMaxXposα, MapBaseidα, MapMinXposα, MapBossPosα, RecvLenα, DataSizeα, globalSpeedα, objInitInfoα, RecievePointIDα);
		}

		/// <summary>
		/// Reads an Int32 result code, a counted list of WinData records and a counted list of
		/// WeaponData records, and forwards them to Client.WinBattle.
		/// </summary>
		private static void OnWinBattle(byte[] buffer, ref int pos) {
			int ResultCodeα;
			ResultCodeα = BaseHandle.Read_Int32(buffer, ref pos);
			short ReviveAwardLvLenα;
			ReviveAwardLvLenα = BaseHandle.Read_Int16(buffer, ref pos);
			WinData[] ReviveAwardLvArrα = new WinData[ReviveAwardLvLenα];
			for (int i = 0; i < ReviveAwardLvLenα; i++) {
				ReviveAwardLvArrα[i] = Read_WinData(buffer, ref pos);
			}
			// The weapon list's count is read only after the last WinData record, so the two lists
			// cannot be read in the other order.
			short weaponsLenα;
			weaponsLenα = BaseHandle.Read_Int16(buffer, ref pos);
			WeaponData[] weaponsArrα = new WeaponData[weaponsLenα];
			for (int i = 0; i < weaponsLenα; i++) {
				weaponsArrα[i] = Read_WeaponData(buffer, ref pos);
			}
			Client.WinBattle(ResultCodeα, ReviveAwardLvArrα, weaponsArrα);
		}
        #endregion
    }
}
