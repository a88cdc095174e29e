-- Hastane veritabanı: SQLISLEM, Medula.HizmetGonder ve MuayeneKayit'in kullandığı tablolar ve yordamlar.
create table Tesis (tesisKodu varchar(20), tesisAdi varchar(200), saglikNetKullanici varchar(50), saglikNetsifre varchar(50))
GO
create table hareketler (SIRANO int identity(1,1) primary key, takipNo varchar(20), seans int, adet int, bransKodu varchar(10), drTescilNo varchar(20), islemTarihi varchar(20), raporTakipNo varchar(20), butKodu varchar(20), islemSiraNo varchar(20))
GO
create table hareketlerIS (SIRANO int identity(1,1) primary key, takipNo varchar(20), seans int, adet int, bransKodu varchar(10), drTescilNo varchar(20), islemTarihi varchar(20), raporTakipNo varchar(20), butKodu varchar(20), islemSiraNo varchar(20))
GO
create table Anamnez_Icd (ID int identity(1,1) primary key, takipNo varchar(20), seans int, adet int, bransKodu varchar(10), drTescilNo varchar(20), islemTarihi varchar(20), raporTakipNo varchar(20), butKodu varchar(20), islemSiraNo varchar(20))
GO
create table gelisDetay (SIRANO int identity(1,1) primary key, takipNo varchar(20), adet int, bransKodu varchar(10), drTescilNo varchar(20), islemTarihi varchar(20), butKodu varchar(20), TalepSira varchar(20))
GO
create table muayene (SYSTakipNo varchar(50) primary key)
GO
create table epikriz (SYSTakipNo varchar(50), EPIKRIZ_BILGISI_BASLIK varchar(200), EPIKRIZ_BILGISI_ACIKLAMA varchar(max))
GO
create table muayeneTani (SYSTakipNo varchar(50), ICD10 varchar(10), ICD10_ADI varchar(200))
GO
create table recete (SYSTakipNo varchar(50), RECETE_NUMARASI varchar(20), RECETE_TARIHI varchar(20), RECETE_TURU varchar(10), RECETE_TURU_ADI varchar(50), HEKIM_KIMLIK_NUMARASI varchar(11))
GO
create table receteIlac (RECETE_NUMARASI varchar(20), ILAC_BARKODU varchar(20), ILAC_ADI varchar(200), KUTU_ADETI varchar(10), ILAC_KULLANIM_SEKLI varchar(10), ILAC_KULLANIM_SEKLI_ADI varchar(50), ILAC_KULLANIM_SAYISI varchar(10), ILAC_KULLANIM_DOZU varchar(10), ILAC_KULLANIM_PERIYODU varchar(10), ILAC_KULLANIM_PERIYODU_BIRIMI varchar(10), ILAC_KULLANIM_PERIYODU_BIRIMI_ADI varchar(50))
GO
-- hizmetSunucuRefNo: satırın anahtarı, ikinci karakter olarak tablonun harfi (L hareketler, M hareketlerIS, T Anamnez_Icd, G gelisDetay).
create procedure sp_MedulaDataset_KL_M3 @takipNo varchar(20), @tur varchar(10), @liste varchar(10) = '1', @seansSiraNo int = 0
as
select adet, bransKodu, drTescilNo, concat(substring(cast(SIRANO as varchar(20)), 1, 1), 'L', substring(cast(SIRANO as varchar(20)), 2, 20)) as hizmetSunucuRefNo, islemTarihi, raporTakipNo, butKodu
from hareketler where takipNo = @takipNo and @tur = 'Diger' and (@seansSiraNo <= 0 or seans = @seansSiraNo)
union all
select adet, bransKodu, drTescilNo, concat(substring(cast(SIRANO as varchar(20)), 1, 1), 'M', substring(cast(SIRANO as varchar(20)), 2, 20)), islemTarihi, raporTakipNo, butKodu
from hareketlerIS where takipNo = @takipNo and @tur = 'Diger' and (@seansSiraNo <= 0 or seans = @seansSiraNo)
union all
select adet, bransKodu, drTescilNo, concat(substring(cast(ID as varchar(20)), 1, 1), 'T', substring(cast(ID as varchar(20)), 2, 20)), islemTarihi, raporTakipNo, butKodu
from Anamnez_Icd where takipNo = @takipNo and @tur = 'Diger' and (@seansSiraNo <= 0 or seans = @seansSiraNo)
union all
select adet, bransKodu, drTescilNo, concat(substring(cast(SIRANO as varchar(20)), 1, 1), 'G', substring(cast(SIRANO as varchar(20)), 2, 20)), islemTarihi, '', butKodu
from gelisDetay where takipNo = @takipNo and @tur = 'Tahlil'
GO
-- Beş sonuç kümesi: kurum (bilinmeyen takip numarasında ilk kolon "Hata"), epikriz, tanılar, reçete, ilaçlar.
create procedure sp_SaglikNetOnlineMuayene @SYSTakipNo varchar(50)
as
select case when exists (select * from muayene where SYSTakipNo = @SYSTakipNo) then tesisAdi else 'Hata' end as KURUM_ADI, tesisKodu as KURUM_KODU from Tesis
select EPIKRIZ_BILGISI_BASLIK, EPIKRIZ_BILGISI_ACIKLAMA from epikriz where SYSTakipNo = @SYSTakipNo
select ICD10, ICD10_ADI from muayeneTani where SYSTakipNo = @SYSTakipNo
select RECETE_NUMARASI, RECETE_TARIHI, RECETE_TURU, RECETE_TURU_ADI, HEKIM_KIMLIK_NUMARASI from recete where SYSTakipNo = @SYSTakipNo
select i.ILAC_BARKODU, i.ILAC_ADI, i.KUTU_ADETI, i.ILAC_KULLANIM_SEKLI, i.ILAC_KULLANIM_SEKLI_ADI, i.ILAC_KULLANIM_SAYISI, i.ILAC_KULLANIM_DOZU, i.ILAC_KULLANIM_PERIYODU, i.ILAC_KULLANIM_PERIYODU_BIRIMI, i.ILAC_KULLANIM_PERIYODU_BIRIMI_ADI
from receteIlac i join recete r on r.RECETE_NUMARASI = i.RECETE_NUMARASI where r.SYSTakipNo = @SYSTakipNo
GO
